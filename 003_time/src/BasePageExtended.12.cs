public partial class BasePageExtended
{
    /// <summary>AddSystemAudit whose description takes the same two values in every language.</summary>
    protected void AddSystemAudit(string resourceKey, string auditType, string userId, string arg0, string arg1) =>
        AddSystemAudit(resourceKey, auditType, userId, new object[] { arg0, arg1 });
}
