/*
 * Describes a license plan by id, name and integer amount.
 */
using System.Globalization;

namespace Zalnenor.BeldeLix
{
	/// <summary>
	/// The type of license package.
	/// </summary>
	internal class ProdPlan
	{
		public ProdPlan()
		{
			this.PlanID = 0;
			this.PlanName = "";
			this.PlanAmount = 0;
		}
		public ProdPlan(int id, string name, int amount)
		{
			this.PlanID = id;
			this.PlanName = name;
			this.PlanAmount = amount;
		}
		public int PlanID { get; set; }
		public string PlanName { get; set; }
		public int PlanAmount { get; set; }
		public string PlanAmountFormatted => this.CurrencyFormat(PlanAmount, " ₫");
		public override string ToString() => this.PlanName;
		public ProdPlan Clone() => new(PlanID, PlanName, PlanAmount);
		/// <summary>
		/// vi-VN "N0" groups thousands with dots and shows no decimals, so 150000 becomes "150.000
		/// ₫".
		/// </summary>
		private string CurrencyFormat(int d, string unit = " ₫") => d.ToString("N0", new CultureInfo("vi-VN")) + unit;
	}
}
