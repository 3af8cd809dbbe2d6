/*
 * Builds a product thumbnail path from the configured product image directory, a slash and the
 * image's thumbnail file name.
 */
using com.dravirio.ECommerceApi.Basic;

namespace com.dravirio.ECommerceWebApi.Util{
	public class PathUtil
	{
		public PathUtil()
		{
		}

		public static string fullImagePath(string image){
			return SingletonFactory.ConfigReader.productImageDirGet() + "/" 
				+ global::MagicShopper.utility.ImageManipulation.getThumbName(image);
		}

	}
}
