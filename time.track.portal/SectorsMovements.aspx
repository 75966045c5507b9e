<%@ Page Language="C#" AutoEventWireup="true" Inherits="TaskManagement_SectorsMovements" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <script>function showPanel() { window.location = '<%= ResolveUrl("~/PanelSectorsMovementsEntry.aspx") %>'; }</script>
    <h1><dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <p><dx:ASPxComboBox ID="ASPxComboBoxSector" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ASPxComboBoxSector_SelectedIndexChanged" />
       <dx:ASPxCheckBox ID="ASPxCheckBoxShowMovementsDone" runat="server" Text="Movimentos terminados" />
       <dx:ASPxCheckBox ID="ASPxCheckBoxShowTasksDone" runat="server" Text="Tarefas terminadas" />
       <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ButtonConsult_Click" /></p>
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="id" OnHtmlRowPrepared="ASPxGridView1_HtmlRowPrepared">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="code" />
            <dx:GridViewDataTextColumn FieldName="name" />
            <dx:GridViewDataTextColumn FieldName="employee" />
            <dx:GridViewDataDateColumn FieldName="startDate" />
            <dx:GridViewDataDateColumn FieldName="endDate" />
            <dx:GridViewDataTextColumn Name="Editar" FieldName="id">
                <DataItemTemplate>
                    <asp:ImageButton ID="ImageButtonEntry" runat="server" AlternateText="Entrada" CommandArgument='<%# Eval("id") %>' OnCommand="ImageButtonEntry_Command" />
                    <asp:ImageButton ID="ImageButtonExit" runat="server" AlternateText="Saída" CommandArgument='<%# Eval("id") %>' OnCommand="ImageButtonExit_Command" />
                    <asp:ImageButton ID="ImageButtonEnd" runat="server" AlternateText="Terminar" CommandArgument='<%# Eval("id") %>' OnCommand="ImageButtonEnd_Command" />
                </DataItemTemplate>
            </dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
</asp:Content>
