namespace Zalnenor.BeldeLix
{
	/// <summary>
	/// Handles the payment info.
	/// </summary>
	internal class PaymentInfo
	{
		/// <summary>
		/// The type of license package.
		/// </summary>
		public string PlanName { get; set; } = string.Empty;

		public string QR { get; set; } = string.Empty;
		public string Description { get; set; } = string.Empty;
		public string BankName { get; set; } = string.Empty;
		public string AccName { get; set; } = string.Empty;
		public string AccNo { get; set; } = string.Empty;
		public int Amount { get; set; }
		/// <summary>
		/// Datetime when this license was created.
		/// </summary>
		public NDate? CreatedAt { get; set; }

		/// <summary>
		/// Create a clone of this object.
		/// </summary>
		/// <returns>Clone of this object.</returns>
		public PaymentInfo Clone()
		{
			// Strings are shared. CreatedAt is copied through NDate.Clone, and null stays null.
			return new()
			{
				PlanName = this.PlanName,
				QR = this.QR,
				Amount = this.Amount,
				Description = this.Description,
				BankName = this.BankName,
				AccName = this.AccName,
				AccNo = this.AccNo,
				CreatedAt = this.CreatedAt?.Clone()
			};
		}
	}
}
