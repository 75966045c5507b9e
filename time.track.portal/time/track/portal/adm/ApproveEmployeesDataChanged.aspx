<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track.portal.adm.ApproveEmployeesDataChanged" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdEmployeesDataChanged">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="Number" />
            <dx:GridViewDataTextColumn FieldName="Name" />
            <dx:GridViewDataTextColumn FieldName="NameType">
                <DataItemTemplate><%# GetNameTypeText(Eval("NameType")) %></DataItemTemplate>
            </dx:GridViewDataTextColumn>
            <dx:GridViewDataTextColumn FieldName="OldValue" />
            <dx:GridViewDataTextColumn FieldName="Value" />
            <dx:GridViewDataTextColumn Name="alterarEstado" FieldName="IdEmployeesDataChanged">
                <DataItemTemplate>
                    <dx:ASPxButton ID="ButtonAprovar" runat="server" Text="OK" CommandArgument='<%# Eval("IdEmployeesDataChanged") %>' OnCommand="ButtonAprovar_Command" />
                    <dx:ASPxButton ID="ButtonRecusar" runat="server" Text="X" CommandArgument='<%# Eval("IdEmployeesDataChanged") %>' OnCommand="ButtonRecusar_Command" />
                </DataItemTemplate>
            </dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
</asp:Content>
