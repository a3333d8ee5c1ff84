<%@ WebService Language="C#" Class="RateService, WeltaZo.WebServices" %>
