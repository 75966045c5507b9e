<%@ Page Language="C#" AutoEventWireup="true" Inherits="PanelEditMonthPlane" MasterPageFile="~/Popups.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <script>function showPanel() { window.location = '<%= ResolveUrl("~/Schedules/PanelAddMonthScale.aspx") %>'; }</script>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" />
            <dx:ASPxButton ID="ASPxButtonRefreshProfile" runat="server" Text="Refresh" OnClick="ASPxButtonRefreshProfile_Click" />
            <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdProfile">
            <Columns>
                <dx:GridViewDataTextColumn FieldName="Code" />
                <dx:GridViewDataTextColumn FieldName="Name" />
                <dx:GridViewDataTextColumn FieldName="Description" />
                <dx:GridViewDataTextColumn FieldName="IdProfile" Caption=" ">
                    <DataItemTemplate>
                        <asp:ImageButton ID="ImageEditProfile" runat="server" AlternateText="Edit" OnCommand="ImageEditProfile_Command" CommandArgument='<%# Eval("IdProfile") %>' />
                        <asp:ImageButton ID="ImageDeletePlane" runat="server" AlternateText="Delete" OnCommand="ImageDeletePlane_Command" CommandArgument='<%# Eval("IdProfile") %>' OnClientClick='<%# "return confirm(\"" + delete + "\");" %>' />
                    </DataItemTemplate>
                </dx:GridViewDataTextColumn>
            </Columns>
            </dx:ASPxGridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
