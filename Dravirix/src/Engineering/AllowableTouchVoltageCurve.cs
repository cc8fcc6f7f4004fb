namespace Dravirix.Engineering
{
	/// <summary>
	/// The safety criteria curves AllowableTouchVoltage.AllowableVoltage can look up.
	/// </summary>
	public enum AllowableTouchVoltageCurve
	{
		/// <summary>
		/// CB1 table A1.
		/// </summary>
		CB1_A1,
		/// <summary>
		/// CB1 table A2.
		/// </summary>
		CB1_A2,
		/// <summary>
		/// CB1 table B1.
		/// </summary>
		CB1_B1,
		/// <summary>
		/// CB1 table B2.
		/// </summary>
		CB1_B2,
		/// <summary>
		/// EG-0 transmission, urban.
		/// </summary>
		EG0TransmissionUrban,
		/// <summary>
		/// EG-0 distribution, urban.
		/// </summary>
		EG0DistributionUrban,
		/// <summary>
		/// EG-0 transmission and distribution, backyard.
		/// </summary>
		EG0TransmissionDistributionBackyard,
		/// <summary>
		/// EG-0 transmission and distribution, MEN.
		/// </summary>
		EG0TransmissionDistributionMEN,
		/// <summary>
		/// EG-0 aquatic, 5 % body current.
		/// </summary>
		EG0Aquatic5,
		/// <summary>
		/// EG-0 aquatic, 12 % body current.
		/// </summary>
		EG0Aquatic12
	}
}
