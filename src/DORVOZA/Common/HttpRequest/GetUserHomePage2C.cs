/*
 * Holds a user's home-page profile as settable properties and fills part of it from a server JSON
 * reply. Read takes the "data" object and copies seven fields into it: six as strings and sex as
 * an int. Uid, Ext, RoleId, RoleName, Age, Longitude and Latitude are never set by Read and keep
 * whatever values they had before.
 */
using LitJson;
using DORVOZA.Common.Network;
using UnityEngine;

namespace DORVOZA.Common.HttpRequest {
	public class GetUserHomePage2C : IUserBase, IHttpMsg {
		private string _Uid;
		private string _Uuid;
		private string _Name;
		private string _Addr;
		private string _Desc;
		private string _Ext;
		private string _Headimg;
		private string _Level;
		private string _RoleId;
		private string _RoleName;
		private int _Age;
		private int _Sex;
		private string _Longitude;
		private string _Latitude;

		public string Uid
		{
			get { return this._Uid; }
			set { this._Uid = value; }
		}

		public string Uuid
		{
			get { return this._Uuid; }
			set { this._Uuid = value; }
		}

		public string Name
		{
			get { return this._Name; }
			set { this._Name = value; }
		}

		public string Addr
		{
			get { return this._Addr; }
			set { this._Addr = value; }
		}

		public string Desc
		{
			get { return this._Desc; }
			set { this._Desc = value; }
		}

		public string Ext
		{
			get { return this._Ext; }
			set { this._Ext = value; }
		}

		public string Headimg
		{
			get { return this._Headimg; }
			set { this._Headimg = value; }
		}

		public string Level
		{
			get { return this._Level; }
			set { this._Level = value; }
		}

		public string RoleId
		{
			get { return this._RoleId; }
			set { this._RoleId = value; }
		}

		public string RoleName
		{
			get { return this._RoleName; }
			set { this._RoleName = value; }
		}

		public int Age
		{
			get { return this._Age; }
			set { this._Age = value; }
		}

		public int Sex
		{
			get { return this._Sex; }
			set { this._Sex = value; }
		}

		public string Longitude {
			get { return this._Longitude; }
			set { this._Longitude = value; }
		}
		public string Latitude {
			get { return this._Latitude; }
			set { this._Latitude = value; }
		}

		public void Read(JsonData jd)
		{
			// Each key is indexed directly with no presence check, unlike ImageApi's TryGetValue.
			// The reply's "uid" goes into Uuid, not Uid.
			JsonData data = jd["data"];
			this.Uuid = data["uid"].ToString();
			this.Name = data["nickname"].ToString();
			this.Headimg = data["head_img_url"].ToString();
			// Sex is the only field converted through JsonUtil.ToInt. Level stays a string even
			// though it may look numeric.
			this.Sex = JsonUtil.ToInt(data["sex"]);
			this.Level = data["level"].ToString();
			this.Addr = data["address"].ToString();
			this.Desc = data["desc"].ToString();
		}
	}
}
