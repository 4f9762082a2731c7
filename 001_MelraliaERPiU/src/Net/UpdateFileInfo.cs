/*
 * Holds a fixed description of one file entry: folder type, version, path, date, size, three
 * flags, name, and an optional server URL. Each value is set only in a constructor, and the
 * properties just return it.
 */
using System;

namespace Melralia.ERPiU.Net
{
	public class UpdateFileInfo
	{
		public UpdateFileInfo(int folderType, string version, string path, DateTime date, int size, bool selfregister, bool hidden, bool readOnly, string name)
		{
			_folderType = folderType;
			_version = version;
			_path = path;
			_date = date;			
			_size = size;
			_selfregister = selfregister;
			_selfregister = selfregister;
			_hidden = hidden;
			_readonly = readOnly;
			_name = name;			

			// Gives ServerUrl an empty string rather than null when no URL is passed.
			this.ServerUrl = string.Empty;
		}

		/// <summary>
		/// Runs the shorter constructor first, then overwrites the empty ServerUrl with serverUrl,
		/// so passing null here leaves ServerUrl null.
		/// </summary>
		public UpdateFileInfo(int folderType, string version, string path, DateTime date, int size, bool selfregister, bool hidden, bool readOnly, string name, string serverUrl)
			:this(folderType, version, path, date, size, selfregister, hidden, readOnly, name)
		{
			this.ServerUrl = serverUrl;
		}
		#region MyVariable...
		private int _folderType;
		private string _version;
		private string _path;
		private DateTime _date;
		private int _size;
		private bool _selfregister;
		private bool _hidden;
		private bool _readonly;
		private string _name;
		#endregion

		public int FolderType
		{
			get { return _folderType; }
		}
		public string Version
		{
			get { return _version; }
		}
		public string Path
		{
			get { return _path; }
		}
		public DateTime Date
		{
			get { return _date; }
		}
		public int Size
		{
			get { return _size; }
		}
		public bool Selfregister
		{
			get { return _selfregister; }
		}
		public bool Hidden
		{
			get { return _hidden; }
		}
		public bool Readonly
		{
			get { return _readonly; }
		}
		public string Name
		{
			get { return _name; }
		}

		/// <summary>
		/// Set only by the constructors and never changed after construction.
		/// </summary>
		public string ServerUrl { get; private set; }

	}
}
