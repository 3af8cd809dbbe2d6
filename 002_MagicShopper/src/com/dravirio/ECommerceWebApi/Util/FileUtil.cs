/*
 * Saves uploaded files and text under server-mapped paths, keeps backups by renaming, and exports
 * a DataGrid as an Excel download. The upload methods read the whole posted file into fileData,
 * pick a file name and write the data with a FileStream. They share the instance fields, which
 * each call overwrites. The backup methods rename every matching file by adding backupextension,
 * longest name first, before writing the new file, so each older copy gains one more extension per
 * save.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using com.dravirio.ECommerceApi.ECommException;

namespace com.dravirio.ECommerceWebApi.Util{
	public class FileUtil{
		public FileUtil(HttpServerUtility server){	
			this.server = server;
		}
	 
		public string upload(HttpPostedFile file, string destinationDir){
			destinationDir += "/";

			uploadFile = file;
			uploadFileLength = file.ContentLength;
			if (uploadFileLength == 0){
				return null;
			}
			fileData = new Byte[uploadFileLength];
			uploadFile.InputStream.Read(fileData, 0, uploadFileLength);
			// GetFileName drops any client path; while the name is taken, a random integer is put
			// between base name and extension, so "a.jpg" becomes "a" plus a number plus ".jpg",
			// and the name returned is the one written.
			filename = System.IO.Path.GetFileName(uploadFile.FileName);
			// check for duplicates
			while (File.Exists(server.MapPath(destinationDir + filename))){
				filename = System.IO.Path.GetFileNameWithoutExtension(uploadFile.FileName) + 
					new Random().Next() + System.IO.Path.GetExtension(uploadFile.FileName);
			}
			fileStream = new FileStream(server.MapPath(destinationDir + filename), FileMode.Create);
			fileStream.Write(fileData, 0, uploadFileLength);
			fileStream.Close();

			return filename;
		}

		public void uploadPicture(HttpPostedFile file, string destinationDir){
			destinationDir += "/";

			uploadFile = file;
			uploadFileLength = file.ContentLength;
			if (uploadFileLength == 0){
				return;
			}
			fileData = new Byte[uploadFileLength];
			uploadFile.InputStream.Read(fileData, 0, uploadFileLength);
			filename = System.IO.Path.GetFileName(uploadFile.FileName);
			// check for duplicates
			while (File.Exists(server.MapPath(destinationDir + filename))){
				filename = System.IO.Path.GetFileNameWithoutExtension(uploadFile.FileName) + 
					new Random().Next() + System.IO.Path.GetExtension(uploadFile.FileName);
			}
			fileStream = new FileStream(server.MapPath(destinationDir + filename), FileMode.Create);
			fileStream.Write(fileData, 0, uploadFileLength);
			fileStream.Close();
		}

		public void uploadPictureAndBackup(HttpPostedFile file, string fileNewName, string destinationDir, string backupextension){
			destinationDir += "/";

			uploadFile = file;
			uploadFileLength = file.ContentLength;
			if (uploadFileLength == 0){
				return;
			}
			fileData = new Byte[uploadFileLength];
			uploadFile.InputStream.Read(fileData, 0, uploadFileLength);
			filename = System.IO.Path.GetFileName(uploadFile.FileName);

			DirectoryInfo di = new DirectoryInfo(server.MapPath(destinationDir));
			// "header.*", so that header's copies are kept but headerMenu is left alone.
			FileInfo[]  fInfo = di.GetFiles(fileNewName + ".*");

			//sort the array by filename length (this is needed in order to renamed correctly - 1 first, then 2...)
			for( int i=0; i<fInfo.Length-1; i++ ){
				for( int j=i+1; j<fInfo.Length; j++ ){
					if( fInfo[i].Name.Length<fInfo[j].Name.Length ){
						FileInfo sf = fInfo[j];
						fInfo[j] = fInfo[i];
						fInfo[i] = sf;
					}
				}
			}

			// Renaming the longest names first keeps each target free, since File.Move fails on an
			// existing file: with header.jpg, header.jpg.bak and header.jpg.bak.bak, the .bak.bak
			// file moves first, then the .bak file, then header.jpg becomes header.jpg.bak.
			for(int i = 0; i < fInfo.Length; i++){
				renameFile(destinationDir, fInfo[i].Name, fInfo[i].Name + backupextension);
			}
			
			// The new file takes fileNewName with the uploaded file's extension, so uploading
			// x.png as header gives header.png.
			filename = fileNewName + System.IO.Path.GetExtension(uploadFile.FileName);

			fileStream = new FileStream(server.MapPath(destinationDir + filename), FileMode.Create);
			fileStream.Write(fileData, 0, uploadFileLength);
			fileStream.Close();
		}


		/// <summary>
		/// backups the file and overwrites it. Maximum 10 files are saved, when the 11th save is issued the first one gets
		/// deleted.
		/// </summary>
		public void overwriteTextFileAndBackup(string filename, string destinationDir, string content, string backupextension){
			destinationDir += "/";

			filename = System.IO.Path.GetFileName(filename);

			DirectoryInfo di = new DirectoryInfo(server.MapPath(destinationDir));
			// The pattern is the name followed by *, so it matches the file itself and every copy
			// with backup extensions appended.
			FileInfo[] fInfo = di.GetFiles(filename + "*");

			//sort the array by filename length (this is needed in order to renamed correctly - 1 first, then 2...)
			for( int i = 0; i < fInfo.Length - 1; i++){
				for( int j = i + 1; j < fInfo.Length; j++ ){
					if( fInfo[i].Name.Length < fInfo[j].Name.Length ){
						FileInfo sf = fInfo[j];
						fInfo[j] = fInfo[i];
						fInfo[i] = sf;
					}
				}
			}

			// MAX number of 10 files for backup is enforced!
			if(fInfo.Length == 10){
				fInfo[0].Delete();
				FileInfo[] fits = new FileInfo[fInfo.Length-1];
				for(int i = 1; i < fInfo.Length; i++){
					FileInfo fit = fInfo[i];
					fits[i-1] = fit;
				}

				fInfo = new FileInfo[fits.Length];
				for(int i = 0; i < fits.Length; i++){
					FileInfo fit = fits[i];
					fInfo[i] = fit;
				}
			}

			for(int i = 0; i < fInfo.Length; i++){
				renameFile(destinationDir, fInfo[i].Name, fInfo[i].Name + backupextension);
			}

			try{
				// false means overwrite; after the renames the name no longer exists, so the file
				// is created fresh.
				TextWriter txtWriter = new StreamWriter(server.MapPath(destinationDir + filename),false);
				txtWriter.Write(content);
				txtWriter.Flush();
				txtWriter.Close();
			}
			catch(Exception e){
				throw new ECommDbException("Unable to write to file " + destinationDir + filename + 
					" Original error :" , e); 
			}
		}

		/// <summary>
		/// Replaces input controls with plain text, renders the grid's HTML and sends it with an
		/// Excel content type under the name fileName.xls; Response.End stops the request, so no
		/// page markup follows.
		/// </summary>
		public static void exportToXLS(System.Web.UI.Page page,DataGrid dg, string fileName){
			dg.GridLines = GridLines.None;
			dg.HeaderStyle.Font.Bold = true;
	
			HttpResponse resp ;
			resp = HttpContext.Current.Response;
   
			resp.Clear();
			resp.Buffer= true;
			resp.ContentType = "application/vnd.ms-excel" ;
			resp.AddHeader("Content-Disposition","filename=" + fileName + ".xls");
			resp.Charset = "";
			page.EnableViewState = false;
			System.IO.StringWriter tw = new System.IO.StringWriter() ; 
			HtmlTextWriter hw = new HtmlTextWriter(tw) ; 
			clearControls(dg);
			dg.RenderControl(hw);
			resp.Flush();
			resp.Write(tw.ToString());
			resp.End();
		}

		/// <summary>
		/// Moves only when the source exists; a missing file is skipped without error.
		/// </summary>
		public void renameFile(string destinationDir, string filename, string targetFilename){
			if (File.Exists(server.MapPath(destinationDir + filename))){
				File.Move(server.MapPath(destinationDir + filename), server.MapPath(destinationDir + targetFilename));
			}
		}

		private static void clearControls(Control control){
			// Children are handled first and from the end, because replacing a child changes its
			// parent's Controls collection.
			for (int i=control.Controls.Count-1;i>=0;i--){
				clearControls(control.Controls[i]);
			}
			// TableCell is skipped because it also has a Text property, and replacing it would
			// remove the grid's cells. Controls with SelectedItem become their selected item's
			// text, and other controls with Text become that text.
			if (!(control is TableCell)){
				if (control.GetType().GetProperty("SelectedItem") != null){
					LiteralControl literal = new LiteralControl();
					control.Parent.Controls.Add(literal);
					try{
						literal.Text = Convert.ToString(control.GetType().GetProperty("SelectedItem").GetValue(control, null));
					}
					catch (Exception e){
						new ECommUIException("Error removing controls from control during excel export", e);
					}
					control.Parent.Controls.Remove(control);
				}
				else if (control.GetType().GetProperty("Text") != null){
					LiteralControl literal = new LiteralControl();
					control.Parent.Controls.Add(literal);
					literal.Text = (string)control.GetType().GetProperty("Text").GetValue(control, null);
					control.Parent.Controls.Remove(control);
				}
			}
		}

		public static FileInfo createFile(HttpServerUtility server, string backupDirectory, string filename){
			FileInfo fi = new FileInfo(server.MapPath(backupDirectory + filename));
			// FileInfo.Create creates or truncates the file; closing the returned stream at once
			// leaves an empty file that is not held open.
			fi.Create().Close();

			return fi;
		}

		private string filename;
		private HttpPostedFile uploadFile;
		private int uploadFileLength;
		private byte[] fileData;
		private HttpServerUtility server;
		private FileStream fileStream;
	}
}
