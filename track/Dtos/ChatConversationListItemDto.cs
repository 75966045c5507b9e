/*
 * A plain data row for a chat conversation list, with no logic linking its properties.
 */
using System;

namespace track.Dtos
{
    public class ChatConversationListItemDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; }

        public string LastMessage { get; set; }
        /// <summary>
        /// LastMessageAt is nullable, so a row can carry no last-message time.
        /// </summary>
        public DateTime? LastMessageAt { get; set; }
        public int UnreadCount { get; set; }

        public bool IsGroup { get; set; }

        public bool IsConnected { get; set; }

        public bool IsSelected { get; set; }

        public string ChatPhotoUrl { get; set; }
    }
}
