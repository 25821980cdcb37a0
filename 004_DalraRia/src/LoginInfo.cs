/*
 * Holds one user's account, profile, picture, VIP, referral and social-login details as a flat set
 * of settable properties, with no logic or validation of its own.
 */
namespace DalraRia
{
	/// <summary>
	/// Every property is an auto-property, so any string left unset reads as null.
	/// </summary>
	public class LoginInfo
	{
		public string firstReferrer { get; set; }

		public string secondReferrer { get; set; }

		public string referrerAgencyId { get; set; }

		public string agencyAdmin { get; set; }

		public string id { get; set; }

		public string username { get; set; }

		public string phone { get; set; }

		public string password { get; set; }

		public string regMail { get; set; }

		public string regIP { get; set; }

		public string salt { get; set; }

		public string nickname { get; set; }

		public string status { get; set; }

		/// <summary>
		/// Times and dates are kept as plain strings and are never parsed here, so their format is
		/// whatever the caller assigns.
		/// </summary>
		public string createTime { get; set; }

		public string lastUpdate { get; set; }

		public string userPicturePath { get; set; }

		public string maxUserPicturePath { get; set; }

		public string midUserPicturePath { get; set; }

		public string minUserPicturePath { get; set; }

		/// <summary>
		/// Unset int properties read as 0, so a missing value looks the same as a real zero.
		/// </summary>
		public int points { get; set; }

		public int exp { get; set; }

		public string vipLevel { get; set; }

		public string vipLevelName { get; set; }

		public int usernameModifiedTimes { get; set; }

		public string vipExpireDate { get; set; }

		public string vipImage { get; set; }

		public string wxopenid { get; set; }

		public string wxheadimg { get; set; }

		public string wxnickname { get; set; }

		public string bdqudao { get; set; }

		public string level { get; set; }

		public string levelName { get; set; }

		public string unionid { get; set; }

		public string subscribe { get; set; }

		public string source { get; set; }

		public int amount { get; set; }

		public string realName { get; set; }

		/// <summary>
		/// The class does not link openId to wxopenid; each is set on its own.
		/// </summary>
		public string openId { get; set; }
	}
}
