<%@ Control Language="C#" AutoEventWireup="true" Inherits="SelectionTree" %>
<dx:ASPxDropDownEdit ID="DdNodes" runat="server" Width="100%">
    <DropDownWindowTemplate>
        <dx:ASPxTreeList ID="TreeDeps" runat="server" KeyFieldName="Id" ParentFieldName="FatherId" OnSelectionChanged="TreeDeps_SelectionChanged">
            <Columns>
                <dx:TreeListDataColumn FieldName="Name" />
            </Columns>
            <SettingsSelection Enabled="true" Recursive="true" />
        </dx:ASPxTreeList>
    </DropDownWindowTemplate>
</dx:ASPxDropDownEdit>
