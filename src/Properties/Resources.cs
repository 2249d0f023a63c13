/*
 * Gives the library typed access to bitmaps embedded in its assembly under the base name
 * Pelretix.Ts.Core.Properties.Resources. Every image property goes through the shared
 * ResourceManager, which is built on its first read. Each property asks that manager for the
 * object stored under the property's own name and casts the result to Bitmap. Nothing needs
 * calling first, because the first image read creates the manager.
 */
namespace Pelretix.Ts.Core.Properties
{
    /// <summary>
    /// The library's images, read from the embedded Pelretix.Ts.Core.Properties.Resources.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Null until the ResourceManager getter first runs; after that it holds the one manager
        /// that every image property reads through.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceManager;

        /// <summary>
        /// All members shown are static, so an instance carries no state.
        /// </summary>
        internal Resources()
        {
        }

        /// <summary>
        /// Created on first use and kept for the life of the program.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Later reads skip construction and return the stored manager.
                if (resourceManager == null)
                {
                    // The base name must match the embedded .resources name in this assembly. A
                    // mismatch surfaces as MissingManifestResourceException on the first GetObject
                    // call, not at construction.
                    resourceManager = new global::System.Resources.ResourceManager("Pelretix.Ts.Core.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceManager;
            }
        }

        internal static global::System.Drawing.Bitmap Tonespace
        {
            // GetObject looks the name up for the current UI culture and falls back to the neutral
            // resources. A missing name gives null, which the cast passes through as a null
            // Bitmap, while an entry of another type throws InvalidCastException.
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Tonespace"); }
        }

        internal static global::System.Drawing.Bitmap Midaria
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Midaria"); }
        }

        internal static global::System.Drawing.Bitmap Close
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Close"); }
        }

        internal static global::System.Drawing.Bitmap DropDown
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("DropDown"); }
        }

        internal static global::System.Drawing.Bitmap Right
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Right"); }
        }

        internal static global::System.Drawing.Bitmap Left
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Left"); }
        }

        /// <summary>
        /// ImageLogo and Logo are separate entries. The key given to GetObject is the literal
        /// string, so renaming a property without changing its string, or the resource entry,
        /// yields null.
        /// </summary>
        internal static global::System.Drawing.Bitmap ImageLogo
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ImageLogo"); }
        }

        internal static global::System.Drawing.Bitmap ImageButtonPlayOff
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ImageButtonPlayOff"); }
        }

        internal static global::System.Drawing.Bitmap ImageButtonStopOff
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ImageButtonStopOff"); }
        }

        internal static global::System.Drawing.Bitmap ImageInsertBefore
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ImageInsertBefore"); }
        }

        internal static global::System.Drawing.Bitmap ImageDelete
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ImageDelete"); }
        }

        internal static global::System.Drawing.Bitmap Logo
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Logo"); }
        }

        internal static global::System.Drawing.Bitmap IconPanic
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("IconPanic"); }
        }

        internal static global::System.Drawing.Bitmap IconAbout
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("IconAbout"); }
        }

        internal static global::System.Drawing.Bitmap IconaFromat
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("IconaFromat"); }
        }

        internal static global::System.Drawing.Bitmap ButtonDrop
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ButtonDrop"); }
        }

        internal static global::System.Drawing.Bitmap ButtonMouseWheel
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ButtonMouseWheel"); }
        }

        internal static global::System.Drawing.Bitmap ButtonUp
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ButtonUp"); }
        }

        internal static global::System.Drawing.Bitmap ButtonDown
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ButtonDown"); }
        }

        /// <summary>
        /// Like every image property here, this reads through ResourceManager on each access, and
        /// the class keeps no reference to the returned bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap playPanelBackground
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("playPanelBackground"); }
        }

        internal static global::System.Drawing.Bitmap playPanelBackgroundFlashingOn
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("playPanelBackgroundFlashingOn"); }
        }

        internal static global::System.Drawing.Bitmap playPanelBackgroundFlashingOff
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("playPanelBackgroundFlashingOff"); }
        }
    }
}
