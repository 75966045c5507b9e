<%@ Page Language="C#" AutoEventWireup="true" Inherits="TimeTrack.TaskManagementSectorsValidation" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h1><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="idSectors">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="number" />
            <dx:GridViewDataTextColumn FieldName="code" />
            <dx:GridViewDataTextColumn FieldName="name">
                <DataItemTemplate>
                    <asp:HyperLink ID="HyperLinkEdit" runat="server" NavigateUrl='<%# "~/TaskManagement/TaskManagementSectorsValidationEdit.aspx?id=" + Eval("idSectors") %>' Text='<%# Eval("name") %>' />
                </DataItemTemplate>
            </dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
</asp:Content>
