<%@ WebService Language="C#" Class="WeltaZo.WebServices.Management.CarrierExtensionsService, WeltaZo.WebServices" %>
