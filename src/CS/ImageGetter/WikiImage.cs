/*
 * Holds one media entry: a title with the position and length of its data, plus a settable title
 * position and an optional byte buffer. CompareTo orders entries by title.
 */
using System;

namespace ImageGetter
{
	class MediaFile : IComparable
	{
		#region local variables
		private string _title = string.Empty;
		private long _dataPos = -1;
		private uint _dataLength = 0;
		private uint _titlePos = 0;
		private byte[] _data = null;
		#endregion

		#region constructor
		public MediaFile(string title, long dataPos, uint dataLength)
		{
			_title = title;
			_dataPos = dataPos;
			_dataLength = dataLength;
		}
		#endregion

		#region properties
		public string Title
		{
			get
			{
				return _title;
			}
		}

		public long DataPos
		{
			get
			{
				return _dataPos;
			}
		}

		public uint DataLength
		{
			get
			{
				return _dataLength;
			}
		}

		public uint TitlePos
		{
			get
			{
				return _titlePos;
			}
			set
			{
				_titlePos = value;
			}
		}

		public byte[] Data
		{
			get
			{
				return _data;
			}
			set
			{
				_data = value;
			}
		}
		#endregion
		public int CompareTo(object obj)
		{
			MediaFile wimg = obj as MediaFile;
			if (null == obj)
			{
				return 0;
			}
			// string.CompareTo uses the current culture, so sorting MediaFile items follows
			// culture rules rather than raw character codes.
			return _title.CompareTo(wimg.Title);
		}
	}
}
