using System;

namespace time.track.logic
{
    public static partial class Oids
    {
        /// <summary>Device command: store a work code (a task's code and description) on the terminal.</summary>
        public static readonly Guid idCommandsSendWorkCode = new Guid("5d0c7a51-93b2-4e3f-a8c4-1f6e2b9d7a30");
        /// <summary>Device command: remove a work code from the terminal.</summary>
        public static readonly Guid idCommandsDeleteWorkCode = new Guid("e8b14f26-07d9-4c5a-b3e1-6a2f9c4d8b17");
    }
}
