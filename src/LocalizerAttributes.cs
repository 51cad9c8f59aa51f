/*
 * Supplies Persian display text for a set of types in the Forooshgah namespace, with one Localizer
 * subclass per type. Each subclass carries a LocalizerAttribute that names its type through
 * typeof. Every subclass overrides GetLocal with the same two steps. When the language is exactly
 * "fa", a string switch maps a fixed set of keys to Persian text. For any other language, or for
 * any key that has no case, the call goes to base.GetLocal with the original arguments. The
 * classes hold no fields and share no state, so calls need no particular order, and the same key
 * can give different text in different classes.
 */
using Commons.Foundation;
using Forooshgah;


namespace Forooshgah
{
	/// <summary>
	/// The attribute argument is typeof(PishFactorForoosh). Every class below repeats this pairing
	/// with its own type, and each class name is that type's name followed by Localizer. When
	/// adding a type, copy both the attribute and the override.
	/// </summary>
	[LocalizerAttribute(typeof(PishFactorForoosh))]
	public class PishFactorForooshLocalizer:Localizer
	{
		   /// <summary>
		   /// Gets its result in one pass and reads no stored data. A returned string comes either
		   /// from a case label or from base.GetLocal with the same language and text. For example,
		   /// GetLocal("fa", "Factor") returns the Persian literal below. GetLocal("en", "Factor")
		   /// and GetLocal("fa", "Tarikh") both reach the base call: the first fails the language
		   /// test, and the second is not a key in this class.
		   /// </summary>
		   public override string GetLocal(string language , string text)
	       {
		           // The == test on strings is an ordinal, case-sensitive comparison. So "FA",
		           // "fa-IR" or a null language all fail it and skip the switch entirely. Only the
		           // exact two-letter value "fa" reaches the Persian table.
		           if (language == "fa" )
		            {
		            // Case labels match the whole key exactly, including letter case. So "factor",
		            // or "Factor" with a trailing space, matches nothing. A null text also matches
		            // no label and lands in default rather than throwing.
		            switch (text)
		                   {
                        case "PishFactorForoosh":
                            return "پیش فاکتور فروش";
                        case "Radifha":
                            return "ردیفها";
                        case "Factor":
                            return "فاکتور";
		                   	// The default arm only breaks out of the switch, because C# does not
		                   	// allow control to fall off the end of a switch section. Control then
		                   	// continues to the base call below, which is the single fallback for
		                   	// every unmatched case.
		                   	default:
		            break;
		                   }
		            }
		            // Reached for any language other than "fa", and for any "fa" key without a
		            // case. The class therefore only adds answers on top of what the base
		            // localizer returns. For keys it does not list, the base result passes through
		            // unchanged.
		            return base.GetLocal(language, text);
	       }
   	}
	/// <summary>
	/// Has two keys: its own type name and "MeghdarDarFactorForoosh". GetLocal("fa",
	/// "MeghdarDarPishFactor") is not answered here but in RadifFactorForooshLocalizer, because
	/// each class answers only the keys written in its own switch.
	/// </summary>
	[LocalizerAttribute(typeof(RadifBargashtAzForoosh))]
	public class RadifBargashtAzForooshLocalizer:Localizer
	{
		   public override string GetLocal(string language , string text)
	       {
		           if (language == "fa" )
		            {
		            switch (text)
		                   {
                        case "RadifBargashtAzForoosh":
                            return "ردیف برگشت از فروش";
                        case "MeghdarDarFactorForoosh":
                            return "مقدار در فاکتور فروش";
		                   	default:
		            break;
		                   }
		            }
		            return base.GetLocal(language, text);
	       }
   	}
	/// <summary>
	/// Follows the same layout as the class above, with "MeghdarDarPishFactor" as its second key.
	/// Adding a key to one localizer does not make it available through any other; each table
	/// stands alone.
	/// </summary>
	[LocalizerAttribute(typeof(RadifFactorForoosh))]
	public class RadifFactorForooshLocalizer:Localizer
	{
		   public override string GetLocal(string language , string text)
	       {
		           if (language == "fa" )
		            {
		            switch (text)
		                   {
                        case "RadifFactorForoosh":
                            return "ردیف فاکتور فروش";
                        case "MeghdarDarPishFactor":
                            return "مقدار در پیش فاکتور";
		                   	default:
		            break;
		                   }
		            }
		            return base.GetLocal(language, text);
	       }
   	}
	/// <summary>
	/// Holds a single key, its own type name. With "fa", every other text returns whatever
	/// base.GetLocal gives, and so does every text in any other language.
	/// </summary>
	[LocalizerAttribute(typeof(RadifFactorKharid))]
	public class RadifFactorKharidLocalizer:Localizer
	{
		   public override string GetLocal(string language , string text)
	       {
		           if (language == "fa" )
		            {
		            switch (text)
		                   {
                        case "RadifFactorKharid":
                            return "ردیف فاکتور خرید";
		                   	default:
		            break;
		                   }
		            }
		            return base.GetLocal(language, text);
	       }
   	}
	/// <summary>
	/// Two keys: its own type name and "MeghdarDarFactorKharid". Both are checked only after the
	/// language test succeeds, so GetLocal("en", "RadifOdatKharid") goes straight to the base call.
	/// </summary>
	[LocalizerAttribute(typeof(RadifOdatKharid))]
	public class RadifOdatKharidLocalizer:Localizer
	{
		   public override string GetLocal(string language , string text)
	       {
		           if (language == "fa" )
		            {
		            switch (text)
		                   {
                        case "RadifOdatKharid":
                            return "ردیف عودت خرید";
                        case "MeghdarDarFactorKharid":
                            return "مقدار در فاکتور خرید";
		                   	default:
		            break;
		                   }
		            }
		            return base.GetLocal(language, text);
	       }
   	}
	/// <summary>
	/// A single-key table for its own type name. GetLocal("fa", "RadifPishFactorForoosh") returns
	/// the literal below, while GetLocal("fa", "Radifha") falls through to the base call here, even
	/// though PishFactorForooshLocalizer answers that key.
	/// </summary>
	[LocalizerAttribute(typeof(RadifPishFactorForoosh))]
	public class RadifPishFactorForooshLocalizer:Localizer
	{
		   public override string GetLocal(string language , string text)
	       {
		           if (language == "fa" )
		            {
		            switch (text)
		                   {
                        case "RadifPishFactorForoosh":
                            return "ردیف پیش فاکتور فروش";
		                   	default:
		            break;
		                   }
		            }
		            return base.GetLocal(language, text);
	       }
   	}
	/// <summary>
	/// Another single-key table. Only the exact text "RadifSanad" with language "fa" is answered
	/// locally.
	/// </summary>
	[LocalizerAttribute(typeof(RadifSanad))]
	public class RadifSanadLocalizer:Localizer
	{
		   public override string GetLocal(string language , string text)
	       {
		           if (language == "fa" )
		            {
		            switch (text)
		                   {
                        case "RadifSanad":
                            return "ردیف سند";
		                   	default:
		            break;
		                   }
		            }
		            return base.GetLocal(language, text);
	       }
   	}
	/// <summary>
	/// Eight keys. "TarafHesab" here returns the same literal as TarafHesabLocalizer,
	/// TarafHesabBedehkarBestankarSanadLocalizer and TarafHesabKalaLocalizer. Each copy is a
	/// separate string literal, so changing the wording in one class leaves the other three as they
	/// are.
	/// </summary>
	[LocalizerAttribute(typeof(RadifSanadDaryaftPardakht))]
	public class RadifSanadDaryaftPardakhtLocalizer:Localizer
	{
		   public override string GetLocal(string language , string text)
	       {
		           if (language == "fa" )
		            {
		            switch (text)
		                   {
                        case "RadifSanadDaryaftPardakht":
                            return "ردیف سند دریافت پرداخت";
                        case "NoeVajh":
                            return "نوع وجه";
                        case "RadifResidVajh":
                            return "ردیف رسید وجه";
                        case "TarafHesab":
                            return "طرف حساب";
                        case "Mablagh":
                            return "مبلغ";
                        case "TarikhDaryaftPardakht":
                            return "تاریخ دریافت پرداخت";
                        case "ShomarehMadrak":
                            return "شماره مدرک";
                        case "ShomarehHesabMa":
                            return "شماره حساب ما";
		                   	default:
		            break;
		                   }
		            }
		            return base.GetLocal(language, text);
	       }
   	}
	/// <summary>
	/// Two keys: its own type name and "SanadMortabet". Every other key, and every language but
	/// "fa", reaches the base call.
	/// </summary>
	[LocalizerAttribute(typeof(RadifSanadHesabSandooghdar))]
	public class RadifSanadHesabSandooghdarLocalizer:Localizer
	{
		   public override string GetLocal(string language , string text)
	       {
		           if (language == "fa" )
		            {
		            switch (text)
		                   {
                        case "RadifSanadHesabSandooghdar":
                            return "ردیف سند حساب صندوقدار";
                        case "SanadMortabet":
                            return "سند مرتبط";
		                   	default:
		            break;
		                   }
		            }
		            return base.GetLocal(language, text);
	       }
   	}
	/// <summary>
	/// Twelve keys, the most among the row-style classes in this file. "Kala" returns the same
	/// literal as in TarafHesabKalaLocalizer and VoroodiKhoroojiKalaLocalizer. "Meghdar" and
	/// "Takhfif" return the same literals as TakhfifLocalizer. All of these are independent copies
	/// that must be edited one by one to stay in step.
	/// </summary>
	[LocalizerAttribute(typeof(RadifSanadKala))]
	public class RadifSanadKalaLocalizer:Localizer
	{
		   public override string GetLocal(string language , string text)
	       {
		           if (language == "fa" )
		            {
		            switch (text)
		                   {
                        case "RadifSanadKala":
                            return "ردیف سند کالا";
                        case "Kala":
                            return "کالا";
                        case "VahedAnbar":
                            return "واحد  انبار";
                        case "BahayeVahed":
                            return "بهای واحد";
                        case "Meghdar":
                            return "مقدار";
                        case "BahayeKol":
                            return "بهای کل";
                        case "DarsadAvarez":
                            return "درصد عوارض";
                        case "Avarez":
                            return "عوارض";
                        case "DarsadMaliat":
                            return "درصد مالیات";
                        case "Maliat":
                            return "مالیات";
                        case "Takhfif":
                            return "تخفیف";
                        case "VazeyatRadif":
                            return "وضعیت ردیف";
		                   	default:
		            break;
		                   }
		            }
		            return base.GetLocal(language, text);
	       }
   	}
	/// <summary>
	/// Seven keys. "Factor" gives the same text as in PishFactorForooshLocalizer and
	/// SanadForooshLocalizer. "MandehFactor" is also listed, with the same text, in
	/// TarafHesabBedehkarBestankarSanadLocalizer.
	/// </summary>
	[LocalizerAttribute(typeof(RadifSanadTasvieh))]
	public class RadifSanadTasviehLocalizer:Localizer
	{
		   public override string GetLocal(string language , string text)
	       {
		           if (language == "fa" )
		            {
		            switch (text)
		                   {
                        case "RadifSanadTasvieh":
                            return "ردیف سند تسویه";
                        case "Factor":
                            return "فاکتور";
                        case "MablaghTasviehAinFactor":
                            return "مبلغ تسویه این فاکتور";
                        case "ShomarehFactor":
                            return "شماره فاکتور";
                        case "TarikhFactor":
                            return "تاریخ فاکتور";
                        case "MablaghFactor":
                            return "مبلغ فاکتور";
                        case "MandehFactor":
                            return "مانده فاکتور";
		                   	default:
		            break;
		                   }
		            }
		            return base.GetLocal(language, text);
	       }
   	}
	/// <summary>
	/// A single key, its own type name. All other lookups go to base.GetLocal unchanged.
	/// </summary>
	[LocalizerAttribute(typeof(RadifSanadVojooh))]
	public class RadifSanadVojoohLocalizer:Localizer
	{
		   public override string GetLocal(string language , string text)
	       {
		           if (language == "fa" )
		            {
		            switch (text)
		                   {
                        case "RadifSanadVojooh":
                            return "ردیف سند وجوه";
		                   	default:
		            break;
		                   }
		            }
		            return base.GetLocal(language, text);
	       }
   	}
	/// <summary>
	/// Eight keys. "NoeSanad", "ShomarehSanad" and "Tarikh" also appear, with identical text, in
	/// TarafHesabBedehkarBestankarSanadLocalizer. "Radifha" is listed in seven classes of this
	/// file: this one, PishFactorForoosh, SanadDaryaftPardakht, SanadHesabSandooghdar, SanadKala,
	/// SanadTasvieh and SanadVojooh.
	/// </summary>
	[LocalizerAttribute(typeof(Sanad))]
	public class SanadLocalizer:Localizer
	{
		   public override string GetLocal(string language , string text)
	       {
		           if (language == "fa" )
		            {
		            switch (text)
		                   {
                        case "Sanad":
                            return "سند";
                        case "SalMali":
                            return "سال مالی";
                        case "ShomarehSanad":
                            return "شماره سند";
                        case "Tarikh":
                            return "تاریخ";
                        case "NoeSanad":
                            return "نوع سند";
                        case "VazeyatSanad":
                            return "وضعیت سند";
                        case "Tozihat":
                            return "توضیحات";
                        case "Radifha":
                            return "ردیفها";
		                   	default:
		            break;
		                   }
		            }
		            return base.GetLocal(language, text);
	       }
   	}
	/// <summary>
	/// Thirteen keys, most of them amount fields. A key is answered only when its spelling matches
	/// a label exactly, so "MablaghNaghd" works but "MablaghNaghdi" does not and reaches the base
	/// call.
	/// </summary>
	[LocalizerAttribute(typeof(SanadDaryaftPardakht))]
	public class SanadDaryaftPardakhtLocalizer:Localizer
	{
		   public override string GetLocal(string language , string text)
	       {
		           if (language == "fa" )
		            {
		            switch (text)
		                   {
                        case "SanadDaryaftPardakht":
                            return "سند دریافت پرداخت";
                        case "NoeVajhMojaz":
                            return "نوع وجه مجاز";
                        case "TasviehNakaml":
                            return "تسویه ناکامل";
                        case "MablaghNaghd":
                            return "مبلغ نقد";
                        case "MablaghKart":
                            return "مبلغ کارت";
                        case "MablaghChek":
                            return "مبلغ چک";
                        case "MablaghVariz":
                            return "مبلغ واریز";
                        case "MablaghBardasht":
                            return "مبلغ برداشت";
                        case "MablaghVagheeiDaryaftiPardakhti":
                            return "مبلغ واقعی دریافتی پرداختی";
                        case "TakhfifNaghdi":
                            return "تخفیف نقدی";
                        case "Majmoo":
                            return "مجموع";
                        case "Radifha":
                            return "ردیفها";
                        case "NoeDaryaftPardakht":
                            return "بابت";
		                   	default:
		            break;
		                   }
		            }
		            return base.GetLocal(language, text);
	       }
   	}
	/// <summary>
	/// Four keys. "Factor" returns the same literal as in PishFactorForooshLocalizer and
	/// RadifSanadTasviehLocalizer. "NoeForoosh" shares its text with the differently spelled key
	/// "NoeForooshha" in TakhfifLocalizer.
	/// </summary>
	[LocalizerAttribute(typeof(SanadForoosh))]
	public class SanadForooshLocalizer:Localizer
	{
		   public override string GetLocal(string language , string text)
	       {
		           if (language == "fa" )
		            {
		            switch (text)
		                   {
                        case "SanadForoosh":
                            return "سند فروش";
                        case "Moshtari":
                            return "مشتری";
                        case "NoeForoosh":
                            return "نوع فروش";
                        case "Factor":
                            return "فاکتور";
		                   	default:
		            break;
		                   }
		            }
		            return base.GetLocal(language, text);
	       }
   	}
	/// <summary>
	/// Sixteen keys, the largest table in the file. Entries are independent, so their order in the
	/// switch does not affect results; a duplicate case label, however, would not compile. That
	/// holds for every class here.
	/// </summary>
	[LocalizerAttribute(typeof(SanadHesabSandooghdar))]
	public class SanadHesabSandooghdarLocalizer:Localizer
	{
		   public override string GetLocal(string language , string text)
	       {
		           if (language == "fa" )
		            {
		            switch (text)
		                   {
                        case "SanadHesabSandooghdar":
                            return "سند حساب صندوقدار";
                        case "TarikhAkharinTasvieh":
                            return "تاریخ آخرین تسویه";
                        case "SandooghdarForooshgah":
                            return "صندوقدار فروشگاه";
                        case "NamSandooghdar":
                            return "نام صندوقدار";
                        case "MablaghDaryaftPardakht":
                            return "مبلغ دریافت پرداخت";
                        case "JamMabaleghSharjShodehBehSandoogh":
                            return "جمع مبالغ شارژ شده به صندوق";
                        case "JamDaryaftHayeNaghdiAzFactorHa":
                            return "جمع دریافت های نقدی از فاکتور ها";
                        case "JamKolMojoodiNaghdNazdSandoogh":
                            return "جمع کل موجودی نقد نزد صندوق";
                        case "TedadKolChekHayeNazdSandoogh":
                            return "تعداد کل چک های نزد صندوق";
                        case "JamKolMabaleghChekHayeNazdSandoogh":
                            return "جمع کل مبالغ چک های نزد صندوق";
                        case "PardakhtNaghdi":
                            return "پرداخت نقدی";
                        case "PardakhtAzKartKhan":
                            return "پرداخت از کارتخوان";
                        case "PardakhtChek":
                            return "پرداخت چک";
                        case "FishVariziPardakhti":
                            return "فیش واریزی پرداختی";
                        case "MablaghDaryaftiAzSandooghdar":
                            return "مبلغ دریافتی از صندوقدار";
                        case "Radifha":
                            return "ردیفها";
		                   	default:
		            break;
		                   }
		            }
		            return base.GetLocal(language, text);
	       }
   	}
	/// <summary>
	/// Fourteen keys. "Mandeh" returns the same literal as in ShobehBankLocalizer. "VazeyatTasvieh"
	/// returns the same literal as VazeyatTasviehLocalizer gives for its own type name.
	/// </summary>
	[LocalizerAttribute(typeof(SanadKala))]
	public class SanadKalaLocalizer:Localizer
	{
		   public override string GetLocal(string language , string text)
	       {
		           if (language == "fa" )
		            {
		            switch (text)
		                   {
                        case "SanadKala":
                            return "سند کالا";
                        case "Anbar":
                            return "انبار";
                        case "Sandooghdar":
                            return "صندوقدار";
                        case "JamBahayeKol":
                            return "جمع بهای کل";
                        case "JamAvarez":
                            return "جمع عوارض";
                        case "JamMaliat":
                            return "جمع مالیات";
                        case "MablaghTakhfif":
                            return "مبلغ تخفیف";
                        case "KerayehHaml":
                            return "کرایه حمل";
                        case "SarJam":
                            return "سرجمع";
                        case "TarikhTasvieh":
                            return "تاریخ تسویه";
                        case "VazeyatTasvieh":
                            return "وضعیت تسویه";
                        case "MablaghTasvieh":
                            return "مبلغ تسویه";
                        case "Mandeh":
                            return "مانده";
                        case "Radifha":
                            return "ردیفها";
		                   	default:
		            break;
		                   }
		            }
		            return base.GetLocal(language, text);
	       }
   	}
	/// <summary>
	/// Five keys, including its own type name. GetLocal("fa", "Odat") is answered here.
	/// GetLocal("fa", "RadifOdatKharid") is not, because that key lives only in
	/// RadifOdatKharidLocalizer.
	/// </summary>
	[LocalizerAttribute(typeof(SanadKharid))]
	public class SanadKharidLocalizer:Localizer
	{
		   public override string GetLocal(string language , string text)
	       {
		           if (language == "fa" )
		            {
		            switch (text)
		                   {
                        case "SanadKharid":
                            return "سند خرید";
                        case "TaminKonandeh":
                            return "تامین کننده";
                        case "NoeKharid":
                            return "نوع خرید";
                        case "MozoKharid":
                            return "موضوع خرید";
                        case "Odat":
                            return "عودت";
		                   	default:
		            break;
		                   }
		            }
		            return base.GetLocal(language, text);
	       }
   	}
	/// <summary>
	/// Three keys: its own type name, "MablaghDastoorDaryaftPardakht" and "Radifha". The last one
	/// matches the text that the other Sanad-style classes return for it.
	/// </summary>
	[LocalizerAttribute(typeof(SanadTasvieh))]
	public class SanadTasviehLocalizer:Localizer
	{
		   public override string GetLocal(string language , string text)
	       {
		           if (language == "fa" )
		            {
		            switch (text)
		                   {
                        case "SanadTasvieh":
                            return "سند تسویه";
                        case "MablaghDastoorDaryaftPardakht":
                            return "مبلغ دستور دریافت پرداخت";
                        case "Radifha":
                            return "ردیفها";
		                   	default:
		            break;
		                   }
		            }
		            return base.GetLocal(language, text);
	       }
   	}
	/// <summary>
	/// Four keys. "TarafAval" and "TarafMoghabel" are answered only here, and "Radifha" repeats the
	/// shared literal.
	/// </summary>
	[LocalizerAttribute(typeof(SanadVojooh))]
	public class SanadVojoohLocalizer:Localizer
	{
		   public override string GetLocal(string language , string text)
	       {
		           if (language == "fa" )
		            {
		            switch (text)
		                   {
                        case "SanadVojooh":
                            return "سند وجوه";
                        case "TarafAval":
                            return "طرف اول";
                        case "TarafMoghabel":
                            return "طرف مقابل";
                        case "Radifha":
                            return "ردیفها";
		                   	default:
		            break;
		                   }
		            }
		            return base.GetLocal(language, text);
	       }
   	}
	/// <summary>
	/// Two keys. "Onvan" returns the same literal here, in TakhfifLocalizer and in
	/// VahedKalaLocalizer. It is also the text ShakhsHoghooghiLocalizer returns for its "Nam" key.
	/// </summary>
	[LocalizerAttribute(typeof(Sandoogh))]
	public class SandooghLocalizer:Localizer
	{
		   public override string GetLocal(string language , string text)
	       {
		           if (language == "fa" )
		            {
		            switch (text)
		                   {
                        case "Sandoogh":
                            return "صندوق";
                        case "Onvan":
                            return "عنوان";
		                   	default:
		            break;
		                   }
		            }
		            return base.GetLocal(language, text);
	       }
   	}
	/// <summary>
	/// Ten keys. "Nam" here returns the same text as TarafHesabLocalizer's "Nam", but not what
	/// ShakhsHoghooghiLocalizer returns for that same key. The class that handles the call decides
	/// the answer.
	/// </summary>
	[LocalizerAttribute(typeof(ShakhsHaghighi))]
	public class ShakhsHaghighiLocalizer:Localizer
	{
		   public override string GetLocal(string language , string text)
	       {
		           if (language == "fa" )
		            {
		            switch (text)
		                   {
                        case "ShakhsHaghighi":
                            return "شخص حقیقی";
                        case "CodeMeli":
                            return "کدملی";
                        case "TarikhTavalod":
                            return "تاریخ تولد";
                        case "ShomarehShenasnameh":
                            return "شماره شناسنامه";
                        case "NamPedar":
                            return "نام پدر";
                        case "MahalTavalod":
                            return "محل تولد";
                        case "Jensiyat":
                            return "جنسیت";
                        case "EttelaatHaghighi":
                            return "اطلاعات حقیقی";
                        case "Nam":
                            return "نام";
                        case "NamKhanevadegi":
                            return "نام خانوادگی";
		                   	default:
		            break;
		                   }
		            }
		            return base.GetLocal(language, text);
	       }
   	}
	/// <summary>
	/// Nine keys. "Nam" here returns the literal that "Onvan" gives in SandooghLocalizer,
	/// TakhfifLocalizer and VahedKalaLocalizer. So GetLocal("fa", "Nam") gives different text
	/// depending on whether this class or ShakhsHaghighiLocalizer handles it.
	/// </summary>
	[LocalizerAttribute(typeof(ShakhsHoghooghi))]
	public class ShakhsHoghooghiLocalizer:Localizer
	{
		   public override string GetLocal(string language , string text)
	       {
		           if (language == "fa" )
		            {
		            switch (text)
		                   {
                        case "ShakhsHoghooghi":
                            return "شخص حقوقی";
                        case "ShomarehEghtesadi":
                            return "شماره اقتصادی";
                        case "NamModirAamel":
                            return "نام مدیرعامل";
                        case "TelephoneMostaghimModirAamel":
                            return "تلفن مستقیم مدیرعامل";
                        case "NamTarafTamas":
                            return "نام طرف تماس";
                        case "TelephoneMostaghimTarafTamas":
                            return "تلفن مستقیم طرف تماس";
                        case "NoeMalekiyat":
                            return "نوع مالکیت";
                        case "EttelaatHoghooghi":
                            return "اطلاعات حقوقی";
                        case "Nam":
                            return "عنوان";
		                   	default:
		            break;
		                   }
		            }
		            return base.GetLocal(language, text);
	       }
   	}
	/// <summary>
	/// Twelve keys. "Adress" is spelled the same way as TarafHesabLocalizer's first address key and
	/// returns the same text. "Mandeh" matches SanadKalaLocalizer.
	/// </summary>
	[LocalizerAttribute(typeof(ShobehBank))]
	public class ShobehBankLocalizer:Localizer
	{
		   public override string GetLocal(string language , string text)
	       {
		           if (language == "fa" )
		            {
		            switch (text)
		                   {
                        case "ShobehBank":
                            return "شعبه بانک";
                        case "ShenasehShobeh":
                            return "شناسه شعبه";
                        case "CodeShobeh":
                            return "کد شعبه";
                        case "NamShobeh":
                            return "نام شعبه";
                        case "Shahr":
                            return "شهر";
                        case "Adress":
                            return "آدرس";
                        case "ShomarehTelephone":
                            return "شماره تلفن";
                        case "Bank":
                            return "بانک";
                        case "MandehAvalDoreh":
                            return "مانده اول دوره";
                        case "GardeshBedehkar":
                            return "گردش بدهکار";
                        case "GardeshBestankar":
                            return "گردش بستانکار";
                        case "Mandeh":
                            return "مانده";
		                   	default:
		            break;
		                   }
		            }
		            return base.GetLocal(language, text);
	       }
   	}
	/// <summary>
	/// Six keys. "NoeForooshha" returns the same string as SanadForooshLocalizer's "NoeForoosh", so
	/// two different keys in two classes share one text. Changing one leaves the other as it is.
	/// </summary>
	[LocalizerAttribute(typeof(Takhfif))]
	public class TakhfifLocalizer:Localizer
	{
		   public override string GetLocal(string language , string text)
	       {
		           if (language == "fa" )
		            {
		            switch (text)
		                   {
                        case "Takhfif":
                            return "تخفیف";
                        case "Onvan":
                            return "عنوان";
                        case "Meghdar":
                            return "مقدار";
                        case "AzTarikh":
                            return "از تاریخ";
                        case "TaTarikh":
                            return "تا تاریخ";
                        case "NoeForooshha":
                            return "نوع فروش";
		                   	default:
		            break;
		                   }
		            }
		            return base.GetLocal(language, text);
	       }
   	}
	/// <summary>
	/// Nine keys. Both "Adress" and "Address" are listed and return the same literal, because case
	/// labels match only the exact text given. A lookup with either spelling is answered here.
	/// </summary>
	[LocalizerAttribute(typeof(TarafHesab))]
	public class TarafHesabLocalizer:Localizer
	{
		   public override string GetLocal(string language , string text)
	       {
		           if (language == "fa" )
		            {
		            switch (text)
		                   {
                        case "TarafHesab":
                            return "طرف حساب";
                        case "Nam":
                            return "نام";
                        case "Vazeyat":
                            return "وضعیت";
                        case "Adress":
                            return "آدرس";
                        case "CodePosti":
                            return "کد پستی";
                        case "Telephone":
                            return "تلفن";
                        case "TelephoneHamrah":
                            return "تلفن همراه";
                        case "PostElectronic":
                            return "پست الکترونیک";
                        case "Address":
                            return "آدرس";
		                   	default:
		            break;
		                   }
		            }
		            return base.GetLocal(language, text);
	       }
   	}
	/// <summary>
	/// Seven keys, but none for its own type name. So GetLocal("fa",
	/// "TarafHesabBedehkarBestankarSanad") falls through to base.GetLocal. Its other keys repeat
	/// literals found in SanadLocalizer, TarafHesabLocalizer and RadifSanadTasviehLocalizer.
	/// </summary>
	[LocalizerAttribute(typeof(TarafHesabBedehkarBestankarSanad))]
	public class TarafHesabBedehkarBestankarSanadLocalizer:Localizer
	{
		   public override string GetLocal(string language , string text)
	       {
		           if (language == "fa" )
		            {
		            switch (text)
		                   {
                        case "TarafHesab":
                            return "طرف حساب";
                        case "NoeSanad":
                            return "نوع سند";
                        case "ShomarehSanad":
                            return "شماره سند";
                        case "Tarikh":
                            return "تاریخ";
                        case "Bedehkar":
                            return "بدهکار";
                        case "Bestankar":
                            return "بستانکار";
                        case "MandehFactor":
                            return "مانده فاکتور";
		                   	default:
		            break;
		                   }
		            }
		            return base.GetLocal(language, text);
	       }
   	}
	/// <summary>
	/// Nine keys, its own type name among them. One value below embeds a Unicode escape rather than
	/// typing the character directly.
	/// </summary>
	[LocalizerAttribute(typeof(TarafHesabBirooni))]
	public class TarafHesabBirooniLocalizer:Localizer
	{
		   public override string GetLocal(string language , string text)
	       {
		           if (language == "fa" )
		            {
		            switch (text)
		                   {
                        case "TarafHesabBirooni":
                            return "طرف حساب بیرونی";
                        case "NoeFaaliyat":
                            return "نوع فعالیت";
                        case "DarsadTakhfifPishfrz":
                            return "درصد تخفیف پیش\u200Cفرض";
                        case "MizanHadeaghalKharid":
                            return "میزان حداقل خرید";
                        case "MizanHadeaksarKharid":
                            return "میزان حداکثر خرید";
                        case "MizanEtebar":
                            return "میزان اعتبار";
                        case "MablaghBedehkariVaYaBestankariAvalDoreh":
                            return "مبلغ بدهکاری و یا بستانکاری اول دوره";
                        case "Taraz":
                            return "تراز";
                        case "EttelaatMablaghi":
                            return "اطلاعات مبلغی";
		                   	default:
		            break;
		                   }
		            }
		            return base.GetLocal(language, text);
	       }
   	}
	/// <summary>
	/// Six keys, with no case for its own type name, so that lookup reaches the base call.
	/// "TarafHesab" and "Kala" repeat literals from TarafHesabLocalizer and
	/// RadifSanadKalaLocalizer.
	/// </summary>
	[LocalizerAttribute(typeof(TarafHesabKala))]
	public class TarafHesabKalaLocalizer:Localizer
	{
		   public override string GetLocal(string language , string text)
	       {
		           if (language == "fa" )
		            {
		            switch (text)
		                   {
                        case "TarafHesab":
                            return "طرف حساب";
                        case "Kala":
                            return "کالا";
                        case "JamMeghdarForoosh":
                            return "جمع مقدار فروش";
                        case "JamMeghdarKharid":
                            return "جمع مقدار خرید";
                        case "JamForoosh":
                            return "جمع فروش";
                        case "JamKharid":
                            return "جمع خرید";
		                   	default:
		            break;
		                   }
		            }
		            return base.GetLocal(language, text);
	       }
   	}
	/// <summary>
	/// Four keys. "TarikhVagozari" and "HesabBanki" are answered only in this class. Any other key,
	/// or any language other than "fa", goes to the base call.
	/// </summary>
	[LocalizerAttribute(typeof(VagozariTransaction))]
	public class VagozariTransactionLocalizer:Localizer
	{
		   public override string GetLocal(string language , string text)
	       {
		           if (language == "fa" )
		            {
		            switch (text)
		                   {
                        case "VagozariTransaction":
                            return "VagozariTransaction";
                        case "TarikhVagozari":
                            return "تاریخ واگذاری";
                        case "HesabBanki":
                            return "حساب بانکی";
                        case "Chek":
                            return "Chek";
		                   	default:
		            break;
		                   }
		            }
		            return base.GetLocal(language, text);
	       }
   	}
	/// <summary>
	/// Three keys: its own type name, "Code" and "Onvan". "Onvan" matches the text in
	/// SandooghLocalizer and TakhfifLocalizer.
	/// </summary>
	[LocalizerAttribute(typeof(VahedKala))]
	public class VahedKalaLocalizer:Localizer
	{
		   public override string GetLocal(string language , string text)
	       {
		           if (language == "fa" )
		            {
		            switch (text)
		                   {
                        case "VahedKala":
                            return "واحد کالا";
                        case "Code":
                            return "کد";
                        case "Onvan":
                            return "عنوان";
		                   	default:
		            break;
		                   }
		            }
		            return base.GetLocal(language, text);
	       }
   	}
	/// <summary>
	/// Five keys. "Vazeyat" returns the same literal that TarafHesabLocalizer gives for its
	/// "Vazeyat" key; the other four are answered only here.
	/// </summary>
	[LocalizerAttribute(typeof(Vazeyat))]
	public class VazeyatLocalizer:Localizer
	{
		   public override string GetLocal(string language , string text)
	       {
		           if (language == "fa" )
		            {
		            switch (text)
		                   {
                        case "Vazeyat":
                            return "وضعیت";
                        case "Faal":
                            return "فعال";
                        case "GheirFaal":
                            return "غیر فعال";
                        case "ListSiah":
                            return "لیست سیاه";
                        case "Badhesab":
                            return "بدحساب";
		                   	default:
		            break;
		                   }
		            }
		            return base.GetLocal(language, text);
	       }
   	}
	/// <summary>
	/// Fourteen keys, including its own type name. Because the keys differ only in their prefixes,
	/// a misspelled prefix such as "NazdSandogh" matches no label and silently returns the base
	/// result.
	/// </summary>
	[LocalizerAttribute(typeof(VazeyatChek))]
	public class VazeyatChekLocalizer:Localizer
	{
		   public override string GetLocal(string language , string text)
	       {
		           if (language == "fa" )
		            {
		            switch (text)
		                   {
                        case "VazeyatChek":
                            return "وضعیت چک";
                        case "NazdSandoogh":
                            return "نزد صندوق";
                        case "VagozarShodeh":
                            return "واگذار شده";
                        case "VosoolShodeh":
                            return "وصول شده";
                        case "OdatShodeh":
                            return "عودت شده";
                        case "BargashtShodeh":
                            return "برگشت شده";
                        case "KharjShodeh":
                            return "خرج شده";
                        case "MostaradShodeh":
                            return "مسترد شده";
                        case "TahvilShodeh":
                            return "تحویل شده";
                        case "SaderShodeh":
                            return "صادر شده";
                        case "KharejShodeh":
                            return "خارج شده";
                        case "NazdMa":
                            return "نزد ما";
                        case "NazdBank":
                            return "نزد بانک";
                        case "NazdAnha":
                            return "نزد آنها";
		                   	default:
		            break;
		                   }
		            }
		            return base.GetLocal(language, text);
	       }
   	}
	/// <summary>
	/// Five keys: its own type name and four others answered only by this class.
	/// </summary>
	[LocalizerAttribute(typeof(VazeyatNezamVazifeh))]
	public class VazeyatNezamVazifehLocalizer:Localizer
	{
		   public override string GetLocal(string language , string text)
	       {
		           if (language == "fa" )
		            {
		            switch (text)
		                   {
                        case "VazeyatNezamVazifeh":
                            return "وضعیت نظام وظیفه";
                        case "MoafiyatPezeshki":
                            return "معافیت پزشکی";
                        case "KharidKhedmat":
                            return "خرید خدمت";
                        case "Kefalat":
                            return "کفالت";
                        case "KhedmatRafteh":
                            return "خدمت رفته";
		                   	default:
		            break;
		                   }
		            }
		            return base.GetLocal(language, text);
	       }
   	}
	/// <summary>
	/// Four keys. The "PishSabtNamNakardeham" entry returns a longer phrase than its key's words
	/// suggest. The key and the displayed text need not correspond word for word.
	/// </summary>
	[LocalizerAttribute(typeof(VazeyatSabtNamCodeEghtesadi))]
	public class VazeyatSabtNamCodeEghtesadiLocalizer:Localizer
	{
		   public override string GetLocal(string language , string text)
	       {
		           if (language == "fa" )
		            {
		            switch (text)
		                   {
                        case "VazeyatSabtNamCodeEghtesadi":
                            return "وضعیت ثبت نام کد اقتصادی";
                        case "NamKarbariDaram":
                            return "نام کاربری دارم";
                        case "CodeRahgiriDaram":
                            return "کد رهگیری دارم";
                        case "PishSabtNamNakardeham":
                            return "پیش ثبت نام کد اقتصادی نکرده ام";
		                   	default:
		            break;
		                   }
		            }
		            return base.GetLocal(language, text);
	       }
   	}
	/// <summary>
	/// Three keys: its own type name, "Moteahel" and "Mojarad". Anything else reaches
	/// base.GetLocal.
	/// </summary>
	[LocalizerAttribute(typeof(VazeyatTaahol))]
	public class VazeyatTaaholLocalizer:Localizer
	{
		   public override string GetLocal(string language , string text)
	       {
		           if (language == "fa" )
		            {
		            switch (text)
		                   {
                        case "VazeyatTaahol":
                            return "وضعیت تاهل";
                        case "Moteahel":
                            return "متاهل";
                        case "Mojarad":
                            return "مجرد";
		                   	default:
		            break;
		                   }
		            }
		            return base.GetLocal(language, text);
	       }
   	}
	/// <summary>
	/// Three keys. The type-name entry "VazeyatTasvieh" has the same literal as
	/// SanadKalaLocalizer's "VazeyatTasvieh" key, so both classes answer that key identically.
	/// </summary>
	[LocalizerAttribute(typeof(VazeyatTasvieh))]
	public class VazeyatTasviehLocalizer:Localizer
	{
		   public override string GetLocal(string language , string text)
	       {
		           if (language == "fa" )
		            {
		            switch (text)
		                   {
                        case "VazeyatTasvieh":
                            return "وضعیت تسویه";
                        case "TasviehShodeh":
                            return "تسویه شده";
                        case "TasviehNashodeh":
                            return "تسویه نشده";
		                   	default:
		            break;
		                   }
		            }
		            return base.GetLocal(language, text);
	       }
   	}
	/// <summary>
	/// Five keys, with no case for its own type name, so GetLocal("fa", "VoroodiKhoroojiKala")
	/// reaches the base call. "Kala" repeats the literal used in RadifSanadKalaLocalizer and
	/// TarafHesabKalaLocalizer.
	/// </summary>
	[LocalizerAttribute(typeof(VoroodiKhoroojiKala))]
	public class VoroodiKhoroojiKalaLocalizer:Localizer
	{
		   public override string GetLocal(string language , string text)
	       {
		           if (language == "fa" )
		            {
		            switch (text)
		                   {
                        case "Kala":
                            return "کالا";
                        case "GoroohKala":
                            return "گروه کالا";
                        case "Voroodi":
                            return "ورودی";
                        case "Khorooji":
                            return "خروجی";
                        case "Mojoodi":
                            return "موجودی";
		                   	default:
		            break;
		                   }
		            }
		            return base.GetLocal(language, text);
	       }
   	}
	/// <summary>
	/// Four keys. "Sandoogh" returns the same literal as SandooghLocalizer gives for its own type
	/// name, and "TarikhVosoolMostaghim" is answered only here.
	/// </summary>
	[LocalizerAttribute(typeof(VosoolMostaghimTransaction))]
	public class VosoolMostaghimTransactionLocalizer:Localizer
	{
		   public override string GetLocal(string language , string text)
	       {
		           if (language == "fa" )
		            {
		            switch (text)
		                   {
                        case "VosoolMostaghimTransaction":
                            return "VosoolMostaghimTransaction";
                        case "TarikhVosoolMostaghim":
                            return "تاریخ وصول مستقیم";
                        case "Sandoogh":
                            return "صندوق";
                        case "Chek":
                            return "Chek";
		                   	default:
		            break;
		                   }
		            }
		            return base.GetLocal(language, text);
	       }
   	}
}
