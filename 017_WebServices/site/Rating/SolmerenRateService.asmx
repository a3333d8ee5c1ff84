<%@ WebService Language="C#" Class="WeltaZo.WebServices.Rating.SolmerenRateService, WeltaZo.WebServices" %>
