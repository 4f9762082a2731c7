/*
 * Carries an exception, an error count and a file name as event data; the constructor sets all
 * three once, and the private setters keep them read-only for handlers.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Windows.Forms;

namespace Melralia.ERPiU.Net
{
	class ScriptRunErrorEventArgs : EventArgs
	{
		Exception error;
		int errorCount;
		string fileName;

		/// <summary>
		/// Stores the arguments as given, with no check for null or negative values.
		/// </summary>
		public ScriptRunErrorEventArgs(Exception e, int errorCount, string filename)
		{
			this.Error = e;
			this.ErrorCount = errorCount;
			this.FileName = filename;
		}

		public Exception Error
		{
			get { return error; }
			private set { error = value; }
		}

		public int ErrorCount
		{
			get { return errorCount; }
			private set { errorCount = value; }
		}

		public string FileName
		{
			get { return fileName; }
			private set { fileName = value; }
		}
	}
}
