using Commons.Foundation;

namespace Forooshgah
{
	[Localizer(typeof(AsnadTarafHesab))]
	public class AsnadTarafHesabLocalizer : Localizer
	{
		/// <summary>
		/// Persian labels for the party-documents screen; unknown keys go to the base localizer.
		/// </summary>
		public override string GetLocal(string language, string text)
		{
			switch (language)
			{
				case "fa":
					switch (text)
					{
						case "TarafHesab":
							return "طرف حساب";
						case "JamForoosh":
							return "جمع فروش";
						case "JamKharid":
							return "جمع خرید";
						case "JamDaryaft":
							return "جمع دریافت";
						case "JamPardakht":
							return "جمع پرداخت";
						default:
							return base.GetLocal(language, text);
					}
				default:
					return base.GetLocal(language, text);
			}
		}
	}
}
