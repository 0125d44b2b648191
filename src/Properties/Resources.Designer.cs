namespace Brisalin.WinForm.Controls.Properties
{
    /// <summary>
    /// 强类型资源类（Resources.resx）
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("Brisalin.WinForm.Controls.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap Button_Back_00
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Button_Back_00"); }
        }

        internal static global::System.Drawing.Bitmap Button_Disable_00
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Button_Disable_00"); }
        }

        internal static global::System.Drawing.Bitmap Button_Enter_00
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Button_Enter_00"); }
        }

        internal static global::System.Drawing.Bitmap ClearInput_00
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ClearInput_00"); }
        }

        internal static global::System.Drawing.Bitmap SearchBox_Button_00
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("SearchBox_Button_00"); }
        }

        internal static global::System.Drawing.Bitmap Form_Back_00
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Form_Back_00"); }
        }
    }
}
