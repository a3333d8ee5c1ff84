<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="BatchFileImport.aspx.cs"
    Inherits="WeltaZo.Web.Extensions.BatchFileImport" Title="WeltaZo" %>
   
<%@ Import Namespace="WeltaZo.Web.Core.Extensions.BatchShipping.Import" %>

<asp:Content ContentPlaceHolderID="head" runat="server">
      <dsHeaderLite:control ID="DsHeader1" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <form id="form1" runat="server">
    <div class="importPanel">
        <div class="row">
            <div class="span5">
                <div class="formItem">
                    <div class="properControlStyle">
                        <div class="label">
                            Format:
                        </div>
                        <asp:DropDownList ID="ddlFormatList" runat="server" />
                    </div>
                </div>
            </div>
            <div class="span5">
                <div class="formItem">
                    <div class="properControlStyle">
                        <div class="label">
                            Description:<sup class="required">*</sup>
                        </div>
                        <div style="width: 600px">
                            <asp:TextBox ID="txtDescription" runat="server" MaxLength="75"></asp:TextBox>
                            <asp:RequiredFieldValidator ID="DescriptionRequired" runat="server" ErrorMessage="Data is required"
                                ControlToValidate="txtDescription" CssClass="input-validation-error" Display="Dynamic"></asp:RequiredFieldValidator>
                        </div>
                    </div>
                </div>
            </div>
        </div>
        <div class="fileHolder">
            <div class="fileBrowse">
                <asp:FileUpload ID="fuTarget" runat="server" Width="100%" />
            </div>
            <div class="fileSubmit">
                <div class="button">
                    <div class="secondary">
                        <asp:Button ID="btnUpload" CssClass="alt" runat="server" Text="Import" OnClick="btnUpload_Click" />
                    </div>
                </div>
            </div>
        </div>
    </div>
    <asp:Label ID="lblFeedback" runat="server" />
    <asp:DataGrid ID="importHistoryDataGrid" runat="server" AutoGenerateColumns="False"
        class="NoSelect" OnItemCommand="importHistoryDataGrid_ItemCommand" OnItemDataBound="importHistoryDataGrid_ItemDataBound"
        CssClass="fileImportGrid">
        <Columns>
            <asp:TemplateColumn HeaderText="Import Date">
                <ItemTemplate>
                    <asp:Label ID="ImportDate" runat="server" />
                </ItemTemplate>
                <ItemStyle Width="150px" />
            </asp:TemplateColumn>
            <asp:TemplateColumn HeaderText="Batch No.">
                <ItemTemplate>
                    <asp:LinkButton ID="ShipBatch" role="button" runat="server" OnClick="ShipLinkClick" />
                </ItemTemplate>
                <ItemStyle Width="100px" />
            </asp:TemplateColumn>
            <asp:BoundColumn DataField="ImportFormat" HeaderText="Format">
                <ItemStyle Width="100px" />
            </asp:BoundColumn>
            <asp:BoundColumn DataField="ImportFile" HeaderText="File" >
                <ItemStyle Width="100px" />
            </asp:BoundColumn>
            <asp:BoundColumn DataField="TotalRecords" HeaderText="Total Records">
                <ItemStyle Width="40px" />
            </asp:BoundColumn>
            <asp:BoundColumn DataField="Status" HeaderText="Status">
                <ItemStyle Width="85px"></ItemStyle>
            </asp:BoundColumn>
            <asp:BoundColumn DataField="RecordsProcessed" HeaderText="Processed">
                <ItemStyle Width="40px" />
            </asp:BoundColumn>
            <asp:BoundColumn DataField="ImportNote" HeaderText="Import Note">
            </asp:BoundColumn>
            <asp:TemplateColumn>
                <ItemTemplate>
                    <asp:HyperLink ID="BatchPreviewLink" runat="server">Preview</asp:HyperLink>
                </ItemTemplate>
                <ItemStyle Width="30px" />
            </asp:TemplateColumn>
            <asp:ButtonColumn ButtonType="PushButton" Text="Delete" CommandName="Delete" ItemStyle-Width="30px">
            </asp:ButtonColumn>
        </Columns>
    </asp:DataGrid>
    <br />
    <asp:Label ID="ShipNotAvailable" runat="server" Visible="false">Batch shipping is not available when print mode is set to clients.</asp:Label>
    </form>
</asp:Content>
