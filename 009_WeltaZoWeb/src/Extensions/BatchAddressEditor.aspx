<%@ Page Title="Batch Address Editor" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="BatchAddressEditor.aspx.cs" Inherits="WeltaZo.Web.Extensions.BatchAddressEditor" EnableEventValidation="true" %>

<%@ Import Namespace="WeltaZo.Web.Components" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <dsHeader:control id="DsHeader1" runat="server" />
</asp:Content>

<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <form id="form2" runat="server">
        <div class="importPanel">
            <div class="row">
                <div class="span4">
                    <div class="formItem">
                        <div class="properControlStyle">
                            <div class="label">
                                Name:<sup class="required">*</sup>
                            </div>
                        </div>
                        <div class="inputField">
                            <asp:TextBox ID="FormatName" runat="server"></asp:TextBox>
                            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ErrorMessage="Data is required"
                                ControlToValidate="FormatName" CssClass="input-validation-error" Display="Dynamic"></asp:RequiredFieldValidator>
                        </div>
                    </div>
                </div>
                <div class="span4">
                    <div class="formItem">
                        <div class="properControlStyle">
                            <div class="label">
                                Format Type
                            </div>
                        </div>
                        <div class="inputField">
                            <asp:DropDownList ID="FormatType" runat="server">
                            </asp:DropDownList>
                        </div>
                    </div>
                </div>
            </div>
            <div class="row">
                <div class="span4">
                    <div class="formItem">
                        <div class="properControlStyle">
                            <div class="label">
                                Batch Mode
                            </div>
                        </div>
                        <div class="inputField">
                            <asp:DropDownList ID="BatchMode" runat="server">
                            </asp:DropDownList>
                        </div>
                    </div>
                </div>
                <div class="span4">
                    <div class="formItem">
                        <div class="properControlStyle">
                            <div class="label">
                                Has Header
                            </div>
                        </div>
                        <div class="inputField">
                            <asp:CheckBox ID="HasHeader" runat="server" />
                        </div>
                    </div>
                </div>
            </div>
        </div>
        <hr />
        <div>
            <asp:GridView ID="BatchAddressGrid" runat="server" AutoGenerateColumns="False" DataKeyNames="Name"
                HeaderStyle-CssClass="rsaddressRow" CssClass="addressFormatGrid"
                OrderFieldPrefix="ctl00$MainContent$BatchAddressGrid$ctl__">
                <Columns>
                    <asp:TemplateField HeaderText="Field" SortExpression="Name">
                        <ItemTemplate>
                            <asp:Label ID="Name" runat="server" Text='<%# Bind("Name") %>' ></asp:Label>
                            <asp:HiddenField ID="HiddenHeaderHandle" runat="server" Value='<%# Bind("Name") %>'  />
                        </ItemTemplate>
                        <ItemStyle Width="130px"></ItemStyle>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Position" SortExpression="Position">
                        <ItemTemplate>
                            <asp:TextBox ID="Position" name="sort_box" runat="server" Text='<%# Bind("Position") %>'></asp:TextBox>
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Start" SortExpression="Start">
                        <ItemTemplate>
                            <asp:TextBox ID="Start" runat="server" Text='<%# Bind("Start") %>'></asp:TextBox>
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="End" SortExpression="End">
                        <ItemTemplate>
                            <asp:TextBox ID="End" runat="server" Text='<%# Bind("End") %>'></asp:TextBox>
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
        </div>
        <div class="fr pr">
            <div class="label saveFeedback">
                <asp:Label ID="SaveFeedback" runat="server" Text="Save Successful" ForeColor="Green"></asp:Label>
                <asp:Label ID="SaveError" runat="server" Text="Data is not valid" ForeColor="Red"></asp:Label>
            </div>
            <div class="clearfix" style="text-align:right;">
                <div class="button fr">
                    <div class="secondary">
                        <asp:Button ID="Save" Text="Save" runat="server" OnClick="Save_Click" />
                    </div>
                </div>
            </div>
        </div>
        <hr />
    </form>
</asp:Content>
