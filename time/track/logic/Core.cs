/*
 * Resolves employee schedules and geographic zones for time-tracking movements. Schedules are
 * taken from a date-keyed dictionary built over a window that reaches one day either side of the
 * requested date, so shifts that cross midnight can still be found. Zone lookup goes from
 * GetZoneName to GetZoneDtoByCoordinates. That method turns geofence rows into circles or
 * polygons, tests the position against each one, and passes the first hit to ValidateZoneSchedule
 * for the optional time-of-day check. All zone and database access goes through the shared _logic
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils.Enums;
using time.track.utils.Model;
using static time.track.utils.Shared;

namespace time.track.logic
{
    public partial class Core
    {
        /// <summary>
        /// Supplies the cached auxiliary zone tables, database access, and the cloud flag and
        /// client id used as a log prefix.
        /// </summary>
        private readonly Logic _logic;

        private int idCoreSchedulesCount = 0;

        /// <summary>
        /// Gets the ScheduleDto from employee and date
        /// </summary>
        /// <param name="idEmployees"></param>
        /// <param name="date"></param>
        /// <returns></returns>
        public ScheduleDto GetScheduleFromDate(string idEmployees, DateTime date)
        {
            // Guid.Parse throws FormatException on a malformed id, so this overload does not
            // return an empty ScheduleDto for bad input.
            return GetScheduleFromDate(Guid.Parse(idEmployees), date);
        }

        /// <summary>
        /// Gets the ScheduleDto from employee and date
        /// </summary>
        /// <param name="idEmployees"></param>
        /// <param name="date"></param>
        /// <returns></returns>
        public ScheduleDto GetScheduleFromDate(Guid idEmployees, DateTime date)
        {
            // The time of day is dropped because the dictionary lookup below matches date keys
            // exactly.
            date = date.Date;

            // The window runs from the previous day to the end of the next day. For example, with
            // date 2nd, it spans the 1st through the end of the 3rd, so neighbouring schedules are
            // loaded too.
            var getSchedulesDictionary = GetSchedulesDictionary(
                idEmployees: idEmployees,
                startDate: date.AddDays(-1),
                endDate: SharedUtils.GetEndDay(date.AddDays(1)));

            if (getSchedulesDictionary.ContainsKey(date))
            {
                return getSchedulesDictionary[date];
            }

            // When the day has no schedule, the result is an empty ScheduleDto rather than null,
            // so callers must check its contents.
            return new ScheduleDto();
        }

        /// <summary>
        /// Obtiene el horario asociado a una fecha de movimiento
        /// </summary>
        /// <param name="idEmployees">Id del empleado</param>
        /// <param name="movementDate">Fecha de movimiento</param>
        /// <returns>ScheduleDto asociado</returns>
        public ScheduleDto GetScheduleFromMovementDate(Guid idEmployees, DateTime movementDate)
        {
            // Unlike GetScheduleFromDate, the match is made on the schedule's StartOfDay/EndOfDay
            // span rather than its date key. A 01:30 movement can therefore belong to the previous
            // day's night shift.
            var getSchedulesDictionary = GetSchedulesDictionary(
                idEmployees: idEmployees,
                startDate: movementDate.Date.AddDays(-1),
                endDate: SharedUtils.GetEndDay(movementDate.AddDays(1)));

            foreach (var kvp in getSchedulesDictionary)
            {
                // Both bounds are inclusive. If spans overlap, the first match in the dictionary's
                // enumeration order wins.
                if (movementDate >= kvp.Value.StartOfDay && movementDate <= kvp.Value.EndOfDay)
                {
                    return kvp.Value;
                }
            }

            return new ScheduleDto();
        }

        /// <summary>
        /// Get the zone name
        /// </summary>
        /// <param name="movementDto"></param>
        /// <param name="employeeDto"></param>
        /// <returns></returns>
        public string GetZoneName(MovementDto movementDto, EmployeeDto employeeDto = null)
        {
            string zoneName = string.Empty;

            // With no cached zones, no name is resolved and the movement is left untouched, even
            // if it has coordinates.
            if (_logic.AuxiliarTables.Zones != null && _logic.AuxiliarTables.Zones.Count > 0)
            {
                if (movementDto.IdZones.HasValue)
                {
                    // An already assigned zone id is only looked up, never recomputed. An id with
                    // no matching zone gives an empty name.
                    zoneName = _logic.AuxiliarTables.Zones.FirstOrDefault(x => x.IdZones == movementDto.IdZones.Value)?.Name ?? string.Empty;
                }
                else if (movementDto.Latitude != null)
                {
                    // A latitude or longitude of exactly zero is treated as missing, so no
                    // geofence lookup or database update happens.
                    if (movementDto.Latitude.Value != 0)
                    {
                        if (movementDto.Longitude != null && movementDto.Longitude.Value != 0)
                        {
                            // checkHour is false here, so a zone is named from position alone,
                            // whatever the zone's allowed hours.
                            var result = GetZoneDtoByCoordinates(employeeDto, movementDto.Latitude.ToString(), movementDto.Longitude.ToString(), false);
                            if (result.Success)
                            {
                                zoneName = result.Data.Name;
                                movementDto.IdZones = result.Data.IdZones;
                                // The found zone id is saved back on the movement, so later calls
                                // take the IdZones branch without geometry.
                                _logic.Database.UpdateMovementDto(movementDto);
                            }
                            else
                            {
                                // A failed match stores Guid.Empty rather than leaving the id
                                // null. Later calls then take the IdZones branch, find no zone,
                                // and return an empty name without re-running the coordinate
                                // check.
                                movementDto.IdZones = Guid.Empty;
                                _logic.Database.UpdateMovementDto(movementDto);
                            }
                        }
                    }
                }
            }

            return zoneName;
        }

        public ResultDto<ZoneDto> GetZoneDtoByCoordinates(EmployeeDto employee, string latitude, string longitude, bool checkHour)
        {
            try
            {
                // The strings are checked before parsing so that absent or literal "0" coordinates
                // fail fast with InvalidCoordinate.
                if (string.IsNullOrEmpty(latitude) || string.IsNullOrEmpty(longitude) || latitude == "0" || longitude == "0")
                {
                    return new ResultDto<ZoneDto>
                    {
                        Success = false,
                        ErrorType = ErrorType.InvalidCoordinate,
                        ErrorMessage = Resx.CoordinatesNotValid
                    };
                }

                double lat = SharedUtils.GetDouble(latitude, 0);
                double lon = SharedUtils.GetDouble(longitude, 0);

                // After parsing, a value of zero on either axis is also rejected. This covers
                // parse fallbacks to the 0 default, and also real points on the equator or the
                // prime meridian.
                if (lat == 0 || lon == 0)
                {
                    return new ResultDto<ZoneDto>
                    {
                        Success = false,
                        ErrorType = ErrorType.InvalidCoordinate,
                        ErrorMessage = Resx.CoordinatesNotValid
                    };
                }

                Log.Debug((this._logic.UseCloud ? this._logic.ClientId + " " : "") + "Check actual employee zone: " + latitude + " " + longitude);

                // Coger todos los Polygons
                List<Polygons> polygons = new List<Polygons>();

                // A null employee, or one with AllowAllZones == 1, is checked against every cached
                // zone. Otherwise only the zones the database assigns to that employee are
                // candidates.
                List<ZoneDto> employeeZonesDto;
                if (employee != null)
                {
                    employeeZonesDto = employee.AllowAllZones == 1 ? _logic.AuxiliarTables.Zones : _logic.Database.GetZoneListDtoByEmployee(employee.IdEmployees);
                }
                else
                {
                    employeeZonesDto = _logic.AuxiliarTables.Zones;
                }

                // An empty candidate list gives the same error as "no zone found", not
                // InvalidCoordinate.
                if (employeeZonesDto == null || employeeZonesDto.Count == 0)
                {
                    return new ResultDto<ZoneDto>
                    {
                        Success = false,
                        ErrorType = ErrorType.ActualZoneNotValid,
                        ErrorMessage = Resx.ItIsNotAllowedToMakeMovementsInThisAreaAtThisTime
                    };
                }

                foreach (ZoneDto zoneDto in employeeZonesDto)
                {
                    // Each geofence row holds one "lat,lon" point. Rows sharing IdPolygons are
                    // grouped below into one shape, in row order, which fixes the vertex order of
                    // polygons.
                    var geofences = _logic.Database.GetZoneGeofenceListDtoByZone(zoneDto.IdZones);

                    if (geofences != null)
                    {
                        foreach (ZoneGeofenceDto polygon in geofences)
                        {
                            if (polygon != null && !string.IsNullOrWhiteSpace(polygon.Coordinates))
                            {
                                var poligono = polygons?.FirstOrDefault(x => x.idPolygons == polygon.IdPolygons);
                                if (poligono == null)
                                {
                                    // Type, radius and zone are taken from the first row seen for
                                    // each polygon id. The radius is turned into a string here and
                                    // parsed back later.
                                    poligono = new Polygons
                                    {
                                        idPolygons = polygon.IdPolygons,
                                        idZones = polygon.IdZones,
                                        type = polygon.Type,
                                        radius = polygon.Radius.ToString(),
                                        coordinates = new List<Coordinates>()
                                    };
                                    polygons.Add(poligono);
                                }

                                // Añadir coordenada al polígono
                                poligono.coordinates.Add(new Coordinates
                                {
                                    coordinates = polygon.Coordinates
                                });
                            }
                        }
                    }
                }

                if (polygons.Count > 0)
                {
                    // Shapes are tested in the order they were built: by candidate zone first,
                    // then by row. The first containing shape decides the zone, even if later
                    // shapes overlap it.
                    foreach (Polygons poligno in polygons)
                    {
                        if (poligno.coordinates != null && poligno.coordinates.Count > 0)
                        {
                            // Si es un círculo
                            if (string.Equals(poligno.type, "circle", StringComparison.OrdinalIgnoreCase))
                            {
                                // For circles only the first grouped point is used, as the centre.
                                // Any further rows are ignored.
                                var coordinates = poligno.coordinates.FirstOrDefault();
                                if (coordinates == null || string.IsNullOrWhiteSpace(coordinates.coordinates))
                                {
                                    continue;
                                }
                                string[] parts = coordinates.coordinates.Split(',');
                                if (parts.Length < 2)
                                {
                                    continue;
                                }
                                double centerLat = SharedUtils.GetDouble(parts[0].Trim(), 0);
                                double centerLon = SharedUtils.GetDouble(parts[1].Trim(), 0);
                                double radius = SharedUtils.GetDouble(poligno.radius, 0);

                                // A circle with a zero centre coordinate or a non-positive radius
                                // is skipped rather than treated as an error.
                                if (centerLat != 0 && centerLon != 0 && radius > 0)
                                {
                                    // Calcular distancia entre el centro y la posición actual
                                    double distance = Utils.GetDistance(lat, lon, centerLat, centerLon);

                                    // Convertir distancia a metros (Utils.GetDistance devuelve km)
                                    double distanceInMeters = distance * 1000;

                                    // Verificar si la coordenada está dentro del radio
                                    if (distanceInMeters < radius)
                                    {
                                        // Buscar la zona asociada al polígono
                                        ZoneDto actualZone = employeeZonesDto.FirstOrDefault(x => x.IdZones == poligno.idZones);

                                        // If the shape's zone id is not among the candidates, the
                                        // search goes on with the next shape.
                                        if (actualZone != null)
                                        {
                                            Log.Debug((this._logic.UseCloud ? this._logic.ClientId + " " : "") + " Found zone: " + actualZone.Name);
                                            return ValidateZoneSchedule(actualZone, checkHour);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Creo los puntos del poligono
                                List<PointF> verticesList = new List<PointF>();
                                foreach (var coordinates in poligno.coordinates)
                                {
                                    // Empty, malformed or zero points are dropped one at a time.
                                    // The shape is tested with whatever vertices remain.
                                    if (!string.IsNullOrWhiteSpace(coordinates.coordinates))
                                    {
                                        string[] parts = coordinates.coordinates.Split(',');
                                        if (parts.Length >= 2)
                                        {
                                            double vLat = SharedUtils.GetDouble(parts[0].Trim(), 0);
                                            double vLon = SharedUtils.GetDouble(parts[1].Trim(), 0);
                                            if (vLat != 0 && vLon != 0)
                                            {
                                                // Latitude goes in X and longitude in Y. The values
                                                // are narrowed to float, and the tested point below
                                                // is built the same way so the axes agree.
                                                verticesList.Add(new PointF(Convert.ToSingle(vLat), Convert.ToSingle(vLon)));
                                            }
                                        }
                                    }
                                }

                                // Fewer than three usable vertices cannot enclose an area, so the
                                // shape is skipped.
                                if (verticesList.Count >= 3 && Utils.IsCurrentLocationInPolygon(verticesList.ToArray(),
                                    new PointF(Convert.ToSingle(lat), Convert.ToSingle(lon))))
                                {
                                    ZoneDto actualZone = employeeZonesDto.FirstOrDefault(x => x.IdZones == poligno.idZones);
                                    if (actualZone != null)
                                    {
                                        Log.Debug((this._logic.UseCloud ? this._logic.ClientId + " " : "") + " Found zone: " + actualZone.Name);
                                        return ValidateZoneSchedule(actualZone, checkHour);
                                    }
                                }
                            }
                        }
                    }
                }

                // Reached when no shape contains the position.
                return new ResultDto<ZoneDto>
                {
                    Success = false,
                    ErrorType = ErrorType.ActualZoneNotValid,
                    ErrorMessage = Resx.ItIsNotAllowedToMakeMovementsInThisAreaAtThisTime
                };
            }
            catch (Exception ex)
            {
                Log.Error("Error in GetZoneDtoByCoordinates", ex);
                // Any exception is logged and reported as ActualZoneNotValid, so callers cannot
                // tell a failure from a position outside every zone.
                return new ResultDto<ZoneDto>
                {
                    Success = false,
                    ErrorType = ErrorType.ActualZoneNotValid,
                    ErrorMessage = Resx.ItIsNotAllowedToMakeMovementsInThisAreaAtThisTime
                };
            }
        }

        /// <summary>
        /// Only the time of day is used from StartHour and EndHour. The window is rebuilt on
        /// today's date and then adjusted for shifts that cross midnight.
        /// </summary>
        private ResultDto<ZoneDto> ValidateZoneSchedule(ZoneDto zoneDto, bool checkHour)
        {
            // With checkHour false, the zone is accepted at any time.
            if (!checkHour)
            {
                return new ResultDto<ZoneDto>
                {
                    Success = true,
                    Data = zoneDto
                };
            }

            DateTime startHour = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, zoneDto.StartHour.Hour, zoneDto.StartHour.Minute, zoneDto.StartHour.Second);
            DateTime endHour = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, zoneDto.EndHour.Hour, zoneDto.EndHour.Minute, zoneDto.EndHour.Second);

            // Si la hora fin es anterior a la hora inicio, quiere decir que se pasa al día siguiente
            if (endHour < startHour)
            {
                if (DateTime.Now <= endHour)
                {
                    startHour = startHour.AddDays(-1);
                }
                else
                {
                    endHour = endHour.AddDays(1);
                }
            }

            // Both bounds are inclusive. Equal start and end times allow only that exact second.
            if (DateTime.Now < startHour || DateTime.Now > endHour)
            {
                return new ResultDto<ZoneDto>
                {
                    Success = false,
                    ErrorType = ErrorType.ActualZoneHourNotValid,
                    ErrorMessage = Resx.ItIsNotPermittedToMoveInThisAreaAtThisTime
                };
            }

            return new ResultDto<ZoneDto>
            {
                Success = true,
                Data = zoneDto
            };
        }

    }
}
