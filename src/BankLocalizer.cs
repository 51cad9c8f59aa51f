using Commons.Foundation;

namespace Forooshgah
{
	[Localizer(typeof(Bank))]
	public class BankLocalizer : Localizer
	{
		/// <summary>
		/// Persian labels for the bank fields, including opening balance and debit and credit
		/// turnover.
		/// </summary>
		public override string GetLocal(string language, string text)
		{
			switch (language)
			{
				case "fa":
					switch (text)
					{
						case "Bank":
							return "بانک";
						case "ShenasehBank":
							return "شناسه بانک";
						case "NamBank":
							return "نام بانک";
						case "MandehAvalDoreh":
							return "مانده اول دوره";
						case "GardeshBedehkar":
							return "گردش بدهکار";
						case "GardeshBestankar":
							return "گردش بستانکار";
						case "Mandeh":
							return "مانده";
						default:
							return base.GetLocal(language, text);
					}
				default:
					return base.GetLocal(language, text);
			}
		}
	}
}
