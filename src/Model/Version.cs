using System;

namespace TelreVex.Model
{
    internal class Version
    {
        public int major, minor, build, revision;

        /// <summary>
        /// Formats as major.minor.build.revision, e.g. 1.2.0.5.
        /// </summary>
        public override string ToString()
        {
            return major.ToString() + "." +
                    minor.ToString() + "." +
                    build.ToString() + "." +
                    revision.ToString();
        }
    }
}
