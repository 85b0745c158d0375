namespace CALLANIX.Properties
{
    /// <summary>
    /// Reads the images kept in Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("CALLANIX.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap quanofen_logo
        {
            get
            {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("quanofen_logo");
            }
        }
    }
}
