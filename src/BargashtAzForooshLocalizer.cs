using Commons.Foundation;

namespace Forooshgah
{
	[Localizer(typeof(BargashtAzForoosh))]
	public class BargashtAzForooshLocalizer : Localizer
	{
		/// <summary>
		/// Persian labels for sales returns; any other language or key goes to the base localizer.
		/// </summary>
		public override string GetLocal(string language, string text)
		{
			switch (language)
			{
				case "fa":
					switch (text)
					{
						case "BargashtAzForoosh":
							return "برگشت از فروش";
						case "ShomarehFactorForooshMarja":
							return "شماره فاکتور فروش مرجع";
						case "Radifha":
							return "ردیفها";
						default:
							return base.GetLocal(language, text);
					}
				default:
					return base.GetLocal(language, text);
			}
		}
	}
}
