// STAND-IN for DayPilot's scheduler resources (the library can't be had here), written for this
// project; it is not the real library. A Resource is one row of the DayPilotScheduler grid: its name
// (first row-header cell), its id (events whose resource field equals it go on this row) and extra
// row-header columns, each an HTML fragment written as given.
using System.Collections.Generic;

namespace DayPilot.Web.Ui
{
    public class Resource
    {
        public Resource(string name, string id)
        {
            Name = name;
            Id = id;
            Columns = new List<ResourceColumn>();
        }

        public string Name { get; set; }

        public string Id { get; set; }

        /// <summary>Kept only: the stand-in has no child rows, every row is shown.</summary>
        public bool Expanded { get; set; }

        public List<ResourceColumn> Columns { get; private set; }
    }

    public class ResourceColumn
    {
        public ResourceColumn(string innerHTML)
        {
            InnerHTML = innerHTML;
        }

        /// <summary>HTML of the cell, written unencoded (the caller encodes any text it puts in).</summary>
        public string InnerHTML { get; set; }
    }
}
