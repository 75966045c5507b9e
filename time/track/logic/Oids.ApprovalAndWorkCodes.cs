using System;

namespace time.track.logic
{
    public static partial class Oids
    {
        /// <summary>Function of the movements' approval by the administrator (ApproveMovimentsAdmin); it has no id in the product's own list, so one is given here.</summary>
        public static readonly Guid idFunctionstimetrackPortalApproveMovimentsAdmin = new Guid("66ab753a-cdd0-42e3-97d9-4e7a5bca489c");

        /// <summary>Device command: store a work code (a task's code and description) on the terminal.</summary>
        public static readonly Guid idCommandsSendWorkCode = new Guid("5d0c7a51-93b2-4e3f-a8c4-1f6e2b9d7a30");
        /// <summary>Device command: remove a work code from the terminal.</summary>
        public static readonly Guid idCommandsDeleteWorkCode = new Guid("e8b14f26-07d9-4c5a-b3e1-6a2f9c4d8b17");
    }
}
