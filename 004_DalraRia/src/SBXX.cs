/*
 * Carries one record as plain auto-properties and no logic: nineteen string values, an integer
 * LAY_TABLE_INDEX and a LAY_CHECKED flag.
 */
namespace DalraRia
{
    public class SBXX
    {
		public string name { get; set; }
		public string qymc { get; set; }
		public string nsrsbh { get; set; }
		public string sbzldm { get; set; }
		public string ssqq { get; set; }
		public string ssqz { get; set; }
		public string ybtse { get; set; }
		public string sbqq { get; set; }
		public string bbuuid { get; set; }
		public string bbzt { get; set; }
		public string jfzt { get; set; }
		public string errorMsg { get; set; }
		public string sbsj { get; set; }
		public string sbzlmc { get; set; }
		public string tbsj { get; set; }
		public string type { get; set; }
		public string pid { get; set; }
		public string id { get; set; }
		public int LAY_TABLE_INDEX { get; set; }
		/// <summary>
		/// Starts as true, so a newly created record counts as checked until something sets it to
		/// false.
		/// </summary>
		public bool LAY_CHECKED { get; set; } = true;
		public string sbrq { get; set; }
	}
}
