<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track.portal.MailBox" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxShowReaded" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxShowReaded_CheckedChanged" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdMailBox" OnHtmlRowPrepared="ASPxGridView1_HtmlRowPrepared">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="CreatedAt" />
            <dx:GridViewDataTextColumn Name="Readed" FieldName="Readed">
                <DataItemTemplate>
                    <asp:ImageButton ID="ButtonReaded" runat="server" AlternateText="Read" CommandArgument='<%# Eval("IdMailBox") %>' OnCommand="ButtonReaded_Command" />
                </DataItemTemplate>
            </dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
