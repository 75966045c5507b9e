using System;

namespace time.track.logic.Dtos
{
    public class MessageViewModel
    {
        public string? Id { get; set; }
        public string? IdEmployeeWhoSent { get; set; }
        public string? SenderName { get; set; }
        public string? Content { get; set; }
        public DateTime SendDate { get; set; }
        /// <summary>
        /// The photo URL may be null, so the view must cope with a sender who has no photo.
        /// </summary>
        public bool WasRead { get; set; } // Indica se a mensagem foi lida
        public string? SenderPhotoUrl { get; set; } // URL da foto do remetente
    }
}
