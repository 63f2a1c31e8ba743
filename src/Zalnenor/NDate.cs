using System.Globalization;

namespace Zalnenor
{
	/// <summary>
	/// A date kept as three bytes: year of the century, month and day. The default is 01/01/2001.
	/// </summary>
	internal class NDate
	{
		public byte YY { get; set; } = 1;
		public byte MM { get; set; } = 1;
		public byte DD { get; set; } = 1;

		public NDate() { }
		public NDate(DateTime date)
		{
			YY = (byte)(date.Year % 100);
			MM = (byte)date.Month;
			DD = (byte)date.Day;
		}
		/// <summary>
		/// From the bytes that ToArray gives.
		/// </summary>
		public NDate(byte[] bytes) : this()
		{
			YY = bytes[0];
			MM = bytes[1];
			DD = bytes[2];
		}
		/// <summary>
		/// From the server's date text, such as "2026-12-14" or "2026-12-14T08:00:00".
		/// </summary>
		public NDate(string text) : this(DateTime.Parse(text, CultureInfo.InvariantCulture)) { }

		public static NDate Today => new(DateTime.Today);
		private DateTime ToDateTime() => new(2000 + YY, MM, DD);
		public byte[] ToArray() => [YY, MM, DD];
		public NDate Clone() => new(ToArray());

		/// <summary>
		/// The days from b to a.
		/// </summary>
		public static int operator -(NDate a, NDate b) => (int)(a.ToDateTime() - b.ToDateTime()).TotalDays;
		public static bool operator <(NDate a, NDate b) => a.ToDateTime() < b.ToDateTime();
		public static bool operator >(NDate a, NDate b) => a.ToDateTime() > b.ToDateTime();
	}
}
