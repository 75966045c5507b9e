using System;

namespace time.track.logic
{
    public static partial class Oids
    {
        /// <summary>Function of the movements' approval by the administrator (ApproveMovimentsAdmin); it has no id in the product's own list, so one is given here.</summary>
        public static readonly Guid idFunctionstimetrackPortalApproveMovimentsAdmin = new Guid("66ab753a-cdd0-42e3-97d9-4e7a5bca489c");
    }
}
