/*
 * Describes an error at a sheet cell, serialized to JSON with lowercase names, and converts its
 * coordinates to and from a CellPosition.
 */
using Newtonsoft.Json;
using System;

namespace DalraRia
{
    public class Error
    {
        [JsonProperty("sheet")]
        public int Sheet { get; set; }
        [JsonProperty("row")]
        public int Row { get; set; }
        [JsonProperty("col")]
        public int Col { get; set; }
        [JsonProperty("type")]
        public ErrorType Type { get; set; }
        /// <summary>
        /// Sheet, row and column as one CellPosition.
        /// </summary>
        [JsonIgnore]
        public CellPosition Position
        {
            // Each get returns a new object, so changing its fields leaves this error unchanged.
            get { return new CellPosition { Sheet = Sheet, Row = Row, Col = Col }; }
            set { Sheet = value.Sheet; Row = value.Row; Col = value.Col; }
        }
        [JsonProperty("errorMsg")]
        public string Message { get; set; }
        /// <summary>
        /// Index is left out of JSON, while id and sbuuid serialize under their own names.
        /// </summary>
        [JsonIgnore]
        public string Index { get; set; }
        public string id { get; set; }
        public string sbuuid { get; set; }
    }
}
