using Commons.Foundation;

namespace Forooshgah
{
	[Localizer(typeof(Anbar))]
	public class AnbarLocalizer : Localizer
	{
		/// <summary>
		/// Only "fa" is handled; any other language, or any key not listed, falls back to the base
		/// localizer.
		/// </summary>
		public override string GetLocal(string language, string text)
		{
			switch (language)
			{
				case "fa":
					switch (text)
					{
						case "Anbar":
							return "انبار";
						case "Code":
							return "کد";
						case "Onvan":
							return "عنوان";
						case "Adress":
							return "آدرس";
						case "Telephone":
							return "تلفن";
						case "MasoolAnbar":
							return "مسوول انبار";
						default:
							return base.GetLocal(language, text);
					}
				default:
					return base.GetLocal(language, text);
			}
		}
	}
}
