<%@ Page Language="C#" AutoEventWireup="true" Inherits="WeltaZo.WebServices.Support" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>WeltaZo Web Services: Support</title>
</head>
<body>
    <form id="form1" runat="server">
    <h1>Support</h1>
    <p>Product: <asp:Label ID="ProductName" runat="server" /> (<asp:Label ID="ProductVersion" runat="server" />)</p>
    <p><asp:Button ID="ResetDataCache" runat="server" Text="Reset data cache" OnClick="ResetDataCache_Click" /></p>
    <table>
        <tr>
            <td>DalsalorCommonZonesEnabled</td>
            <td><asp:DropDownList ID="ddlDalsalorCommonZonesEnabled" runat="server">
                <asp:ListItem>true</asp:ListItem>
                <asp:ListItem>false</asp:ListItem>
            </asp:DropDownList></td>
            <td><asp:Button ID="Button5" runat="server" Text="Save" OnClick="DalsalorCommonZonesEnabled_Click" /></td>
        </tr>
        <tr>
            <td>DalsalorCommonZonesMaxSites</td>
            <td><asp:DropDownList ID="ddlDalsalorCommonZonesMaxSites" runat="server">
                <asp:ListItem>1</asp:ListItem>
                <asp:ListItem>2</asp:ListItem>
                <asp:ListItem>5</asp:ListItem>
                <asp:ListItem>10</asp:ListItem>
                <asp:ListItem>25</asp:ListItem>
                <asp:ListItem>50</asp:ListItem>
            </asp:DropDownList></td>
            <td><asp:Button ID="Button6" runat="server" Text="Save" OnClick="DalsalorCommonZonesMaxSites_Click" /></td>
        </tr>
        <tr>
            <td>DalsalorFmdLoadMode</td>
            <td><asp:DropDownList ID="ddlDalsalorFmdLoadMode" runat="server">
                <asp:ListItem>TVP</asp:ListItem>
                <asp:ListItem>BULK</asp:ListItem>
            </asp:DropDownList></td>
            <td><asp:Button ID="Button7" runat="server" Text="Save" OnClick="DalsalorFmdLoadMode_Click" /></td>
        </tr>
        <tr>
            <td>DalsalorPssLoadMode</td>
            <td><asp:DropDownList ID="ddlDalsalorPssLoadMode" runat="server">
                <asp:ListItem>abA</asp:ListItem>
                <asp:ListItem>abB</asp:ListItem>
                <asp:ListItem>solmeRen</asp:ListItem>
                <asp:ListItem>abD</asp:ListItem>
            </asp:DropDownList></td>
            <td><asp:Button ID="Button12" runat="server" Text="Save" OnClick="DalsalorPssLoadMode_Click" /></td>
        </tr>
        <tr>
            <td>DalsalorPssLoadUseTruncate</td>
            <td><asp:DropDownList ID="ddlDalsalorPssLoadUseTruncate" runat="server">
                <asp:ListItem>true</asp:ListItem>
                <asp:ListItem>false</asp:ListItem>
            </asp:DropDownList></td>
            <td><asp:Button ID="Button13" runat="server" Text="Save" OnClick="DalsalorPssLoadUseTruncate_Click" /></td>
        </tr>
        <tr>
            <td>FwsKeyVersion</td>
            <td><asp:DropDownList ID="ddlFwsKeyVersion" runat="server">
                <asp:ListItem>V20</asp:ListItem>
                <asp:ListItem>V21</asp:ListItem>
            </asp:DropDownList></td>
            <td><asp:Button ID="SetFwsKeyVersion" runat="server" Text="Save" OnClick="SetFwsKeyVersion_Click" /></td>
        </tr>
        <tr>
            <td>FsmsLabelRetryAttempts</td>
            <td><asp:DropDownList ID="ddlFsmsLabelRetryAttempts" runat="server">
                <asp:ListItem>1</asp:ListItem>
                <asp:ListItem>2</asp:ListItem>
                <asp:ListItem>3</asp:ListItem>
                <asp:ListItem>4</asp:ListItem>
                <asp:ListItem>5</asp:ListItem>
                <asp:ListItem>6</asp:ListItem>
                <asp:ListItem>8</asp:ListItem>
                <asp:ListItem>10</asp:ListItem>
            </asp:DropDownList></td>
            <td><asp:Button ID="Button3" runat="server" Text="Save" OnClick="SetFsmsLabelRetryAttempts_Click" /></td>
        </tr>
        <tr>
            <td>FsmsLabelRetryAttemptUnit</td>
            <td><asp:DropDownList ID="ddlFsmsLabelRetryAttemptUnit" runat="server">
                <asp:ListItem>25</asp:ListItem>
                <asp:ListItem>50</asp:ListItem>
                <asp:ListItem>100</asp:ListItem>
                <asp:ListItem>250</asp:ListItem>
                <asp:ListItem>500</asp:ListItem>
                <asp:ListItem>1000</asp:ListItem>
            </asp:DropDownList></td>
            <td><asp:Button ID="Button4" runat="server" Text="Save" OnClick="SetFsmsLabelRetryAttemptUnit_Click" /></td>
        </tr>
        <tr>
            <td>LsoSequenceMode</td>
            <td><asp:DropDownList ID="ddlLsoSequenceMode" runat="server">
                <asp:ListItem>AlphaNumeric</asp:ListItem>
                <asp:ListItem>Numeric</asp:ListItem>
            </asp:DropDownList></td>
            <td><asp:Button ID="Button11" runat="server" Text="Save" OnClick="SetLsoSequenceMode_Click" /></td>
        </tr>
        <tr>
            <td>SaveShipResultsPackage</td>
            <td><asp:DropDownList ID="ddlPackageIsolationLevel" runat="server">
                <asp:ListItem>ReadUncommitted</asp:ListItem>
                <asp:ListItem>ReadCommitted</asp:ListItem>
                <asp:ListItem>RepeatableRead</asp:ListItem>
                <asp:ListItem>Serializable</asp:ListItem>
                <asp:ListItem>Snapshot</asp:ListItem>
            </asp:DropDownList></td>
            <td><asp:Button ID="Button1" runat="server" Text="Save" OnClick="SetSaveShipResultsPackage_Click" /></td>
        </tr>
        <tr>
            <td>SaveShipResultsShipment</td>
            <td><asp:DropDownList ID="ddlShipmentIsolationLevel" runat="server">
                <asp:ListItem>ReadUncommitted</asp:ListItem>
                <asp:ListItem>ReadCommitted</asp:ListItem>
                <asp:ListItem>RepeatableRead</asp:ListItem>
                <asp:ListItem>Serializable</asp:ListItem>
                <asp:ListItem>Snapshot</asp:ListItem>
            </asp:DropDownList></td>
            <td><asp:Button ID="Button2" runat="server" Text="Save" OnClick="SetSaveShipResultsShipment_Click" /></td>
        </tr>
        <tr>
            <td>SvcPntMgrDefaultConnectionLimit</td>
            <td><asp:DropDownList ID="ddlSvcPntMgrDefaultConnectionLimit" runat="server">
                <asp:ListItem>2</asp:ListItem>
                <asp:ListItem>4</asp:ListItem>
                <asp:ListItem>8</asp:ListItem>
                <asp:ListItem>16</asp:ListItem>
                <asp:ListItem>32</asp:ListItem>
                <asp:ListItem>64</asp:ListItem>
                <asp:ListItem>MAX</asp:ListItem>
            </asp:DropDownList></td>
            <td><asp:Button ID="Button8" runat="server" Text="Save" OnClick="SetSvcPntMgrDefaultConnectionLimit_Click" /></td>
        </tr>
        <tr>
            <td>FwsTimeTakenLogThreshold</td>
            <td><asp:DropDownList ID="ddlFwsTimeTakenLogThreshold" runat="server">
                <asp:ListItem>0</asp:ListItem>
                <asp:ListItem>1000</asp:ListItem>
                <asp:ListItem>2000</asp:ListItem>
                <asp:ListItem>5000</asp:ListItem>
                <asp:ListItem>10000</asp:ListItem>
            </asp:DropDownList></td>
            <td><asp:Button ID="Button9" runat="server" Text="Save" OnClick="SetFwsTimeTakenLogThreshold_Click" /></td>
        </tr>
        <tr>
            <td>PwtTimeTakenLogThreshold</td>
            <td><asp:DropDownList ID="ddlPwtTimeTakenLogThreshold" runat="server">
                <asp:ListItem>0</asp:ListItem>
                <asp:ListItem>1000</asp:ListItem>
                <asp:ListItem>2000</asp:ListItem>
                <asp:ListItem>5000</asp:ListItem>
                <asp:ListItem>10000</asp:ListItem>
            </asp:DropDownList></td>
            <td><asp:Button ID="Button10" runat="server" Text="Save" OnClick="SetPwtTimeTakenLogThreshold_Click" /></td>
        </tr>
    </table>
    </form>
</body>
</html>
