/*
 * Holds one row of the watch gift table, whose images list is filled only by writing a
 * comma-separated string to the write-only image property.
 */
using System;
using System.Collections.Generic;


namespace Com.Data
{
	public class TWatchGift:TData<TWatchGift>
	{
		public static readonly string fileName = "watch_gift";
		private string _name;
		private uint _type;
		private uint _number;
		private List<string> _images;
		public string name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}
		public uint type
		{
			get
			{
				return _type;
			}
			set
			{
				_type = value;
			}
		}
		public uint number
		{
			get
			{
				return _number;
			}
			set
			{
				_number = value;
			}
		}
		public string image
		{
			set
			{
				// Each write replaces the list. Split keeps empty entries, so "a,,b" yields three
				// items, and a null value throws.
				images = new List<string>();
				images.AddRange(value.Split(new char[]{ ',' }));
			}
		}
		public List<string> images
		{
			get
			{
				return _images;
			}
			private set
			{
				_images = value;
			}
		}
	}
}
