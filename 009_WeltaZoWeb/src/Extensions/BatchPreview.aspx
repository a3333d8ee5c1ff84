<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="BatchPreview.aspx.cs"
    Inherits="WeltaZo.Web.Extensions.BatchPreview" Title="WeltaZo" %>

<asp:Content ContentPlaceHolderID="head" runat="server">
    <dsHdrNoMenu:control ID="DsHdrNoMenu1" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <form id="form2" runat="server">
    <asp:PlaceHolder ID="BatchPreviewTable" runat="server" />
    </form>
</asp:Content>
