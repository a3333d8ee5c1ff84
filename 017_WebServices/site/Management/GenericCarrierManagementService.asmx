<%@ WebService Language="C#" Class="WeltaZo.WebServices.Management.GenericCarrierManagementService, WeltaZo.WebServices" %>
