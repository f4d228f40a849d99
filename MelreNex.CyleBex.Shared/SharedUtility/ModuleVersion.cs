/*
 * Holds a version of two to four parts, each kept within 0 to 65535. It parses the version from
 * dotted text, prints back only the parts that were set, and converts implicitly to and from
 * System.Version. Build and Revision use -1 to mean "not set". The parameterless constructor sets
 * that marker, and the string constructor keeps it for missing parts. The marker decides how many
 * fields ToString prints and which Version constructor is called.
 */
using System;
using System.Globalization;
using System.Text;

namespace MelreNex.CyleBex.Shared.SharedUtility
{
    [Serializable]
    public class ModuleVersion
    {
        /// <summary>
        /// The parameterless constructor writes these fields directly, so Build and Revision can
        /// hold -1, a value the setters reject; once a part has been set it can never go back to
        /// -1.
        /// </summary>
        private int _major;
        private int _minor;
        private int _build;
        private int _revision;

        public int Major
        {
            get => _major;

            set
            {
                if ((value < 0) || (value > 65535))
                {
                    throw new ArgumentOutOfRangeException(nameof(value), value, "Major must be between 0 and 65535");
                }

                _major = value;
            }
        }

        public int Minor
        {
            get => _minor;

            set
            {
                if ((value < 0) || (value > 65535))
                {
                    throw new ArgumentOutOfRangeException(nameof(value), value, "Minor must be between 0 and 65535");
                }
                _minor = value;
            }
        }

        public int Build
        {
            get => _build;

            set
            {
                if ((value < 0) || (value > 65535))
                {
                    throw new ArgumentOutOfRangeException(nameof(value), value, "Build must be between 0 and 65535");
                }
                _build = value;
            }
        }

        public int Revision
        {
            get => _revision;

            set
            {
                if ((value < 0) || (value > 65535))
                {
                    throw new ArgumentOutOfRangeException(nameof(value), value, "Revision must be between 0 and 65535");
                }
                _revision = value;
            }
        }

        /// <summary>
        /// A bare instance reads as 0.0, with Build and Revision unset.
        /// </summary>
        public ModuleVersion()
        {
            _build = -1;
            _revision = -1;
            _major = 0;
            _minor = 0;
        }

        /// <summary>
        /// this() runs first, so parts missing from the text stay at -1; each parsed part still
        /// goes through its range-checked setter.
        /// </summary>
        public ModuleVersion(string version) : this()
        {
            if (string.IsNullOrEmpty(version))
            {
                throw new ArgumentNullException(nameof(version));
            }

            string[] parsed = version.Split('.');
            if ((parsed.Length < 2) || (parsed.Length > 4))
            {
                throw new ArgumentOutOfRangeException(nameof(version), version,
                    "Version must have at least 2 and at most 4 parts: Major.Minor.Build.Revision");
            }

            // Parsing is culture-invariant; a non-numeric part throws FormatException, and a
            // negative one such as in "-1.0" reaches the setter and throws
            // ArgumentOutOfRangeException.
            Major = int.Parse(parsed[0], CultureInfo.InvariantCulture);
            Minor = int.Parse(parsed[1], CultureInfo.InvariantCulture);

            if (parsed.Length > 2)
            {
                Build = int.Parse(parsed[2], CultureInfo.InvariantCulture);

                if (parsed.Length > 3)
                {
                    Revision = int.Parse(parsed[3], CultureInfo.InvariantCulture);
                }
            }
        }

        public override string ToString()
        {
            // Build is checked first: "1.2" prints 1.2 and "1.2.3" prints 1.2.3.
            if (Build == -1)
            {
                return ToString(2);
            }

            if (Revision == -1)
            {
                return ToString(3);
            }

            return ToString(4);
        }

        public string ToString(int fieldCount)
        {
            // The -1 markers are not consulted here, so on a two-part version ToString(4) prints
            // 1.2.-1.-1.
            if ((fieldCount < 0) || (fieldCount > 4))
            {
                throw new ArgumentOutOfRangeException(nameof(fieldCount), fieldCount, "must be between 0 and 4");
            }

            if (fieldCount == 0)
            {
                return string.Empty;
            }

            var sb = new StringBuilder();

            sb.Append(Major);
            if (fieldCount > 1)
            {
                sb.Append('.').Append(Minor);
                if (fieldCount > 2)
                {
                    sb.Append('.').Append(Build);
                    if (fieldCount > 3)
                    {
                        sb.Append('.').Append(Revision);
                    }
                }
            }

            return sb.ToString();
        }

        public static implicit operator Version(ModuleVersion moduleVersion)
        {
            // Uses the widest Version constructor whose parts are set, so 1.2 maps to Version(1,
            // 2), whose own Build and Revision also read -1.
            if (moduleVersion.Revision >= 0)
            {
                return new Version(moduleVersion.Major, moduleVersion.Minor, moduleVersion.Build, moduleVersion.Revision);
            }

            if (moduleVersion.Build >= 0)
            {
                return new Version(moduleVersion.Major, moduleVersion.Minor, moduleVersion.Build);
            }

            return new Version(moduleVersion.Major, moduleVersion.Minor);
        }

        public static implicit operator ModuleVersion(Version version)
        {
            // Version.ToString prints only its defined components, so the part count survives the
            // round trip; a component above 65535 makes the matching setter throw.
            return new ModuleVersion(version.ToString());
        }
    }
}
