<%@ Page Language="C#" AutoEventWireup="true" Inherits="Telework_ListPicturesTelework" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
    <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /> <dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <dx:ASPxButton ID="ASPxButtonBack" runat="server" Text="Back" OnClick="ASPxButtonBack_Click" />
    <dx:ASPxLabel ID="ASPxLabel1" runat="server" /> <dx:ASPxRadioButtonList ID="ASPxRadioButtonList1" runat="server" SelectedIndex="0" AutoPostBack="true" OnSelectedIndexChanged="ASPxRadioButtonList1_SelectedIndexChanged"><Items><dx:ListEditItem Value="0" Text="All" /><dx:ListEditItem Value="1" Text="Last" /></Items></dx:ASPxRadioButtonList>
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ButtonRefreshData_Click" />
    <dx:ASPxGridView ID="gridList" runat="server" KeyFieldName="idTeleworkPictures">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="number" />
            <dx:GridViewDataTextColumn FieldName="name" />
            <dx:GridViewDataDateColumn FieldName="date"><PropertiesDateEdit DisplayFormatString="dd-MM-yyyy HH:mm" /></dx:GridViewDataDateColumn>
            <dx:GridViewDataTextColumn FieldName="url">
                <DataItemTemplate>
                    <img src='<%# Eval("url") %>' alt='<%# Eval("imageName") %>' />
                    <asp:ImageButton ID="ImageButtonEdit" runat="server" AlternateText="Open" CommandArgument='<%# Eval("portalURL") %>' OnCommand="ImageButtonEdit_Command" />
                </DataItemTemplate>
            </dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
