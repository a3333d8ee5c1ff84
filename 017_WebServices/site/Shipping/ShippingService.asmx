<%@ WebService Language="C#" Class="ShippingService, WeltaZo.WebServices" %>
