<%@ Page Language="C#" AutoEventWireup="true" Inherits="FormConsultAbsences" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /> <dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdAbsences">
        <SettingsPager Mode="ShowAllRecords" />
        <Columns>
            <dx:GridViewDataDateColumn FieldName="StartDate" />
            <dx:GridViewDataDateColumn FieldName="EndDate" />
            <dx:GridViewDataTextColumn FieldName="ReasonName"><DataItemTemplate><a href='<%# ResolveUrl("~/FormNewAbsences.aspx?idAbsence=" + Eval("IdAbsences")) %>'><%# Eval("ReasonName") %></a></DataItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
</asp:Content>
