using System;
using System.Collections.Generic;

namespace time.track.utils.Model
{
    /// <summary>A zone's geofence shape: its vertices (or, for a circle, its centre) and radius.</summary>
    public class Polygons
    {
        public Guid idPolygons { get; set; }
        public Guid idZones { get; set; }
        public string type { get; set; }
        public string radius { get; set; }
        public List<Coordinates> coordinates { get; set; }
    }

}
