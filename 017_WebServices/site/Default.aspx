<%@ Page Language="C#" AutoEventWireup="true" Inherits="_Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>WeltaZo Web Services</title>
</head>
<body>
    <form id="form1" runat="server">
    <h1>WeltaZo Web Services</h1>
    <ul>
        <li><a href="Shipping/ShippingService.asmx">Shipping</a></li>
        <li><a href="Shipping/ClosingService.asmx">Closing</a></li>
        <li><a href="Rating/RateService.asmx">Rating</a></li>
        <li><a href="Rating/SolmerenRateService.asmx">Rating by rate table</a></li>
        <li><a href="Management/ManagementService.asmx">Management</a></li>
        <li><a href="Management/GenericCarrierManagementService.asmx">Generic carrier management</a></li>
        <li><a href="Management/CarrierExtensionsService.asmx">Carrier extensions</a></li>
        <li><a href="Support.aspx">Support</a></li>
    </ul>
    </form>
</body>
</html>
