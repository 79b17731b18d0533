using System.Drawing;
using System.Resources;

namespace Zallarex.iPhoneBE.Properties
{
	/// <summary>
	/// The program's images, read from Resources.resx.
	/// </summary>
	internal static class Resources
	{
		private static ResourceManager resourceManager;

		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceManager == null)
					resourceManager = new ResourceManager("Zallarex.iPhoneBE.Properties.Resources", typeof(Resources).Assembly);
				return resourceManager;
			}
		}

		internal static Bitmap ipsw_medium
		{
			get { return (Bitmap)ResourceManager.GetObject("ipsw_medium"); }
		}

		internal static Bitmap iphone_4_hires_small
		{
			get { return (Bitmap)ResourceManager.GetObject("iphone_4_hires_small"); }
		}
	}
}
