/*
 * Plain data record that names a file by its name, extension and folder, with a flag for
 * overwriting. The three-argument constructor leaves overwriting off.
 */
using UnityEngine;
namespace LANDANO
{
	/// <summary>
	/// Binary:xml save system info class
	/// </summary>
	public class FileSaveInfo
	{
		public string fileName;
		public string fileExt;
		public string savePath;
		public bool isOverWrite;

		public FileSaveInfo(string fileName, string fileExt, string savePath)
		{
			this.fileName = fileName;
			this.fileExt = fileExt;
			this.savePath = savePath;
			isOverWrite = false;
		}
		
		public FileSaveInfo(string fileName, string fileExt, string savePath,bool isOverWrite)
		{
			this.fileName = fileName;
			this.fileExt = fileExt;
			this.savePath = savePath;
			this.isOverWrite = isOverWrite;
		}
		
	}
}
