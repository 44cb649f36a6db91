/*
 * UpdateInfoRecord holds one release entry built from strings: a version, a date and a
 * description. Records sort by version alone, and ToString renders a heading of version and date,
 * an underline of '=' of the same length, then the description. UpdateInfo has no members.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace MPT3Configurator.Updates
{
    class UpdateInfoRecord : IComparable<UpdateInfoRecord>
    {
        Version version;
        DateTime date;
        String description;

        public UpdateInfoRecord(String version, String date, String description)
        {
            // The Version constructor and DateTime.Parse throw on malformed strings; the date is
            // parsed in the current culture.
            this.version = new Version(version);
            this.date = DateTime.Parse(date);
            this.description = description;
        }

        public Version Version
        {
            get
            {
                return version;
            }
        }

        public override string ToString()
        {
            // For version "1.2.0" the heading reads "1.2.0 - (yyyy-MM-dd)" with the date in that
            // pattern.
            string heading = version.ToString() + " - (" + date.ToString("yyyy-MM-dd") + ")";
            string underline = new string('=', heading.Length);
            StringBuilder storage = new StringBuilder(heading.Length + underline.Length 
                                                                        + description.Length);
            storage.AppendLine(heading);
            storage.AppendLine(underline);
            storage.Append(description);
            return storage.ToString();
        }

        public int CompareTo(UpdateInfoRecord other)
        {
            // Only versions are compared; two records with equal versions sort as equal whatever
            // their dates.
            return version.CompareTo(other.version);
        }
    }

    class UpdateInfo
    {

    }
}
