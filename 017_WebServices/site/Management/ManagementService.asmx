<%@ WebService Language="C#" Class="ManagementService, WeltaZo.WebServices" %>
