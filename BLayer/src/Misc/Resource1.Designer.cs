namespace BLayer.Misc
{
    /// <summary>
    /// Strings kept in Resource1.resx.
    /// </summary>
    internal class Resource1
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("BLayer.Misc.Resource1", typeof(Resource1).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string OhmsString
        {
            get { return ResourceManager.GetString("OhmsString"); }
        }

        internal static string microOhmsString
        {
            get { return ResourceManager.GetString("microOhmsString"); }
        }
    }
}
