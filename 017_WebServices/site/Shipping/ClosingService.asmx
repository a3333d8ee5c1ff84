<%@ WebService Language="C#" Class="ClosingService, WeltaZo.WebServices" %>
