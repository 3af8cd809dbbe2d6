using System;
using System.IO;
using System.Web;
using com.dravirio.ECommerceApi.ECommException;
using com.dravirio.ECommerceWebApi.Util;

namespace MagicShopper.utility{
	public class ImageManipulation{
		public ImageManipulation(){

		}

		/// <summary>
		/// The thumbnail is written beside the source, named as getThumbName gives. Width and
		/// height are used as given, so the aspect ratio is not kept. Any failure is rethrown as
		/// ECommUIException.
		/// </summary>
		public static void thumbnailCreate(HttpServerUtility server, string path, string fileName, int thumbnailHeight, int thumbnailWidth){
			System.Drawing.Bitmap bitmap = null;

			try{
				bitmap = new System.Drawing.Bitmap(server.MapPath(path + "/" + fileName));
				// This must match getThumbName so readers find the file.
				string thumbFileName = Path.GetFileNameWithoutExtension(fileName) 
					+ UIConstants.THUMBNAILFILENAME + Path.GetExtension(fileName);

				// setting the abort abject
                System.Drawing.Image.GetThumbnailImageAbort thumbCallBack =
                    new System.Drawing.Image.GetThumbnailImageAbort(ThumbnailCallback);

				//creating thumbnail using the GetThumbnailImage method from Image class.
				System.Drawing.Image thumbnailImage = bitmap.GetThumbnailImage(thumbnailWidth,
					thumbnailHeight,thumbCallBack, System.IntPtr.Zero);
		
				//saving the thumbnail into physical file..
				thumbnailImage.Save(server.MapPath(path + "/" + thumbFileName));

				//clean the memory used..
				thumbnailImage.Dispose();
				bitmap.Dispose();
			}
			catch(Exception e){
				throw new ECommUIException("ThumbNail creation failed", e);
			}
		}

		/// <summary>
		/// "photo.jpg" gives "photo" + THUMBNAILFILENAME + ".jpg". Any directory part is dropped.
		/// </summary>
		public static string getThumbName(string fileUploaded){
			return Path.GetFileNameWithoutExtension(fileUploaded) 
				+ UIConstants.THUMBNAILFILENAME + Path.GetExtension(fileUploaded);
		}

		// This callback is really necessary, otherwise it throws an exception
		// when it is done processing the image.
		public static bool ThumbnailCallback() {
			// Returning false means thumbnail generation is never asked to stop.
			return false;
		}
	}
}
