/*
 * A tree node with an Id, a nullable FatherId, a name, a string Number and a TreeChildType kind.
 */
using System;
using time.track.utils.Enums;

namespace time.track.logic.Dtos
{
    public class TreeDto
    {
        public Guid? FatherId { get; set; }
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Number { get; set; }
        public TreeChildType Type { get; set; }
    }
}
