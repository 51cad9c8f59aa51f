/*
 * Supplies Persian display strings for keys tied to a set of types. Each type gets one Localizer
 * subclass, paired with it through LocalizerAttribute. Every GetLocal override first requires the
 * language to be exactly "fa". It then compares text against a fixed list of keys by ordinal,
 * case-sensitive equality and returns the string of the first key that matches. Any other
 * language, and any key not in the list (null included), is passed unchanged to base.GetLocal.
 * Because each class owns its own list, one key can yield different text depending on which
 * localizer answers, as ShomarehMadrak and Onvan show.
 */
using Commons.Foundation;

namespace Forooshgah
{
    /// <summary>
    /// Pairs this localizer with BargashtTransaction through the attribute's type argument; only
    /// the four keys below are answered here.
    /// </summary>
    [LocalizerAttribute(typeof(BargashtTransaction))]
    public class BargashtTransactionLocalizer : Localizer
    {
        public override string GetLocal(string language, string text)
        {
            // The == test is ordinal and case-sensitive, so "FA" or "fa-IR" skip the whole block
            // and go straight to the base call. A null language also just fails the test rather
            // than throwing.
            if (language == "fa")
            {
                if (text == "BargashtTransaction") return "BargashtTransaction";
                if (text == "TarikhBargasht") return "تاریخ برگشت";
                if (text == "Sandoogh") return "صندوق";
                if (text == "Chek") return "Chek";
            }
            // Reached for every language other than "fa" and for "fa" keys outside the list, so
            // the base class decides those results.
            return base.GetLocal(language, text);
        }
    }
    /// <summary>
    /// Pairs this localizer with Chek; its list of twenty keys is the largest outside
    /// KalaLocalizer, HesabBankiLocalizer and NoeSanadLocalizer.
    /// </summary>
    [LocalizerAttribute(typeof(Chek))]
    public class ChekLocalizer : Localizer
    {
        /// <summary>
        /// Runs up to twenty comparisons in order before falling through. No key repeats, so
        /// reordering the checks changes only how many comparisons a lookup costs.
        /// </summary>
        public override string GetLocal(string language, string text)
        {
            if (language == "fa")
            {
                if (text == "Chek") return "چک";
                if (text == "NoeChek") return "نوع چک";
                if (text == "Bank") return "بانک";
                if (text == "CodeShobeh") return "کد شعبه";
                if (text == "NamShobeh") return "نام شعبه";
                if (text == "ShomarehHesabChek") return "شماره حساب چک";
                if (text == "SharhChek") return "شرح چک";
                if (text == "PoshtNomreh") return "پشت نمره";
                if (text == "ShomarehDastehChek") return "شماره دسته چک";
                if (text == "AkharinVazeyatChek") return "آخرین وضعیت چک";
                if (text == "Mablagh") return "مبلغ";
                // ShomarehMadrak yields "شماره مدرک" here, but "شماره چک" in
                // DaryaftPardakhtChekLocalizer and "شماره سند حواله" in
                // ElamiehVarizYaBardashtLocalizer. Callers get the text of whichever localizer
                // handles the request.
                if (text == "ShomarehMadrak") return "شماره مدرک";
                if (text == "Vagozari") return "واگذاری";
                if (text == "Vosool") return "وصول";
                if (text == "Odat") return "عودت";
                if (text == "Bargasht") return "برگشت";
                if (text == "VosoolMostaghim") return "وصول مستقیم";
                if (text == "Esterdad") return "استرداد";
                if (text == "Kharj") return "خرج";
                if (text == "Tahvil") return "تحویل";
            }
            // Keys such as Onvan or Code have no entry in this list, so they land here even for
            // "fa".
            return base.GetLocal(language, text);
        }
    }
    /// <summary>
    /// Pairs this localizer with Daryaft.
    /// </summary>
    [LocalizerAttribute(typeof(Daryaft))]
    public class DaryaftLocalizer : Localizer
    {
        public override string GetLocal(string language, string text)
        {
            if (language == "fa")
            {
                if (text == "Daryaft") return "دریافت";
                // Both DaryaftPardakhtChek and Chek produce "چک" in this class.
                // DaryaftPardakhtChekLocalizer instead returns "دریافت چک" for the
                // DaryaftPardakhtChek key.
                if (text == "DaryaftPardakhtChek") return "چک";
                if (text == "MablaghGhabelDaryaft") return "مبلغ قابل دریافت";
                if (text == "Chek") return "چک";
            }
            // Unmatched keys and non-"fa" languages are handed to the base implementation.
            return base.GetLocal(language, text);
        }
    }
    /// <summary>
    /// Pairs this localizer with DaryaftiKartKhan; the three keys below are checked only for "fa".
    /// </summary>
    [LocalizerAttribute(typeof(DaryaftiKartKhan))]
    public class DaryaftiKartKhanLocalizer : Localizer
    {
        public override string GetLocal(string language, string text)
        {
            if (language == "fa")
            {
                if (text == "DaryaftiKartKhan") return "دریافتی کارتخوان";
                if (text == "Mablagh") return "مبلغ";
                // KartKhan is answered here with "کارتخوان", while KartKhanLocalizer has no entry
                // for that key and passes it to its base call.
                if (text == "KartKhan") return "کارتخوان";
            }
            return base.GetLocal(language, text);
        }
    }
    /// <summary>
    /// Pairs this localizer with DaryaftPardakhtChek.
    /// </summary>
    [LocalizerAttribute(typeof(DaryaftPardakhtChek))]
    public class DaryaftPardakhtChekLocalizer : Localizer
    {
        public override string GetLocal(string language, string text)
        {
            if (language == "fa")
            {
                if (text == "DaryaftPardakhtChek") return "دریافت چک";
                if (text == "Chek") return "چک";
                // For the same key, this gives the check-specific "شماره چک" in place of the
                // "شماره مدرک" that ChekLocalizer returns.
                if (text == "ShomarehMadrak") return "شماره چک";
                if (text == "Mablagh") return "مبلغ";
            }
            return base.GetLocal(language, text);
        }
    }
    /// <summary>
    /// Pairs this localizer with DastehDaryaftPardakht.
    /// </summary>
    [LocalizerAttribute(typeof(DastehDaryaftPardakht))]
    public class DastehDaryaftPardakhtLocalizer : Localizer
    {
        public override string GetLocal(string language, string text)
        {
            if (language == "fa")
            {
                // The class's own key returns "نوع دریافت پرداخت". That is the same string
                // NoeDaryaftPardakhtLocalizer returns for NoeDaryaftPardakht, which in turn maps
                // DastehDaryaftPardakht to "دسته دریافت پرداخت".
                if (text == "DastehDaryaftPardakht") return "نوع دریافت پرداخت";
                if (text == "Onvan") return "عنوان";
                // GoroohDaryaftPardakht yields "دسته دریافت پرداخت" here, but "گروه دریافت پرداخت"
                // in GoroohDaryaftPardakhtLocalizer.
                if (text == "GoroohDaryaftPardakht") return "دسته دریافت پرداخت";
            }
            return base.GetLocal(language, text);
        }
    }
    /// <summary>
    /// Pairs this localizer with ElamiehVariz; it answers a single key.
    /// </summary>
    [LocalizerAttribute(typeof(ElamiehVariz))]
    public class ElamiehVarizLocalizer : Localizer
    {
        public override string GetLocal(string language, string text)
        {
            if (language == "fa")
            {
                if (text == "ElamiehVariz") return "اعلامیه واریز";
            }
            // With only one key listed, every other "fa" request for this type is resolved by the
            // base class.
            return base.GetLocal(language, text);
        }
    }
    /// <summary>
    /// Pairs this localizer with ElamiehVarizYaBardasht.
    /// </summary>
    [LocalizerAttribute(typeof(ElamiehVarizYaBardasht))]
    public class ElamiehVarizYaBardashtLocalizer : Localizer
    {
        public override string GetLocal(string language, string text)
        {
            if (language == "fa")
            {
                if (text == "ElamiehVarizYaBardasht") return "اعلامیه واریز یا برداشت";
                // Here ShomarehMadrak becomes "شماره سند حواله", the third distinct text that this
                // file gives for that key.
                if (text == "ShomarehMadrak") return "شماره سند حواله";
                if (text == "Mablagh") return "مبلغ";
            }
            return base.GetLocal(language, text);
        }
    }
    /// <summary>
    /// Pairs this localizer with FactorForoosh; its eight keys are compared in order until one
    /// matches.
    /// </summary>
    [LocalizerAttribute(typeof(FactorForoosh))]
    public class FactorForooshLocalizer : Localizer
    {
        public override string GetLocal(string language, string text)
        {
            if (language == "fa")
            {
                if (text == "FactorForoosh") return "فاکتور فروش";
                if (text == "ShomarehPishFactorMarja") return "شماره پیش فاکتور مرجع";
                if (text == "Radifha") return "ردیفها";
                // Mandeh gives "مانده", the same text HesabBankiLocalizer and
                // KholasehHesabSandooghdarLocalizer return for it.
                if (text == "Mandeh") return "مانده";
                if (text == "BargashtAzForoosh") return "برگشت از فروش";
                if (text == "DaryaftGheyrNaghdi") return "دریافت غیرنقدی";
                if (text == "DaryaftNaghdi") return "دریافت نقدی";
                if (text == "TasviehGoroohi") return "تسویه گروهی";
            }
            // Keys not listed above, and languages other than "fa", reach the base implementation.
            return base.GetLocal(language, text);
        }
    }
    /// <summary>
    /// Pairs this localizer with FactorKharid.
    /// </summary>
    [LocalizerAttribute(typeof(FactorKharid))]
    public class FactorKharidLocalizer : Localizer
    {
        public override string GetLocal(string language, string text)
        {
            if (language == "fa")
            {
                if (text == "FactorKharid") return "فاکتور خرید";
                if (text == "Radifha") return "ردیفها";
                // Odat gives "عودت", matching the entry in ChekLocalizer.
                if (text == "Odat") return "عودت";
            }
            return base.GetLocal(language, text);
        }
    }
    /// <summary>
    /// Pairs this localizer with Forooshandeh.
    /// </summary>
    [LocalizerAttribute(typeof(Forooshandeh))]
    public class ForooshandehLocalizer : Localizer
    {
        public override string GetLocal(string language, string text)
        {
            if (language == "fa")
            {
                if (text == "Forooshandeh") return "فروشنده";
                // Code yields plain "کد" here and in KalaLocalizer, whereas GoroohKalaLocalizer
                // returns "کد گروه" for the same key.
                if (text == "Code") return "کد";
                if (text == "Onvan") return "عنوان";
            }
            return base.GetLocal(language, text);
        }
    }
    /// <summary>
    /// Pairs this localizer with GoroohDaryaftPardakht; three keys are answered for "fa".
    /// </summary>
    [LocalizerAttribute(typeof(GoroohDaryaftPardakht))]
    public class GoroohDaryaftPardakhtLocalizer : Localizer
    {
        public override string GetLocal(string language, string text)
        {
            if (language == "fa")
            {
                if (text == "GoroohDaryaftPardakht") return "گروه دریافت پرداخت";
                if (text == "Hazineh") return "هزینه";
                if (text == "Daramad") return "درآمد";
            }
            // Other keys and languages are delegated to the base class.
            return base.GetLocal(language, text);
        }
    }
    /// <summary>
    /// Pairs this localizer with GoroohKala.
    /// </summary>
    [LocalizerAttribute(typeof(GoroohKala))]
    public class GoroohKalaLocalizer : Localizer
    {
        public override string GetLocal(string language, string text)
        {
            if (language == "fa")
            {
                if (text == "GoroohKala") return "گروه کالا";
                // Code is given the longer "کد گروه" only under this localizer.
                if (text == "Code") return "کد گروه";
                if (text == "Onvan") return "عنوان";
                if (text == "Tozihat") return "توضیحات";
                if (text == "ZeirGorohha") return "ZeirGorohha";
                if (text == "Kalaha") return "Kalaha";
            }
            // Requests outside the six keys above fall through here.
            return base.GetLocal(language, text);
        }
    }
    /// <summary>
    /// Pairs this localizer with HesabBanki; its twenty-one keys are checked one after another.
    /// </summary>
    [LocalizerAttribute(typeof(HesabBanki))]
    public class HesabBankiLocalizer : Localizer
    {
        public override string GetLocal(string language, string text)
        {
            if (language == "fa")
            {
                if (text == "HesabBanki") return "حساب بانکی";
                if (text == "ShomarehHesabBanki") return "شماره حساب بانکی";
                if (text == "NoeHesabBanki") return "نوع حساب بانکی";
                if (text == "Shobeh") return "شعبه";
                if (text == "ShomarehSheba") return "شماره شبا";
                if (text == "ShomarehKart") return "شماره کارت";
                if (text == "TarikhEftetahHesab") return "تاریخ افتتاح حساب";
                // NamSahbHesab1 and NamSahbHesab2 differ only by the trailing digit, and so do
                // their results; the comparison is exact, so each must be spelled in full.
                if (text == "NamSahbHesab1") return "نام صاحب حساب 1";
                if (text == "NamSahbHesab2") return "نام صاحب حساب 2";
                if (text == "HesabFaalAst") return "حساب فعال است";
                if (text == "HesabMottaselBehKart") return "حساب متصل به کارت";
                if (text == "CodeTafsiliHesabBanki") return "کد تفصیلی حساب بانکی";
                if (text == "GoroohAsnadDaryaftani") return "گروه اسناد دریافتنی";
                if (text == "GoroohAsnadPardakhtani") return "گروه اسناد پرداختنی";
                if (text == "Karmozd") return "کارمزد";
                if (text == "SaghfGheymat") return "سقف قیمت";
                if (text == "SarfaslKarmozd") return "سرفصل کارمزد";
                if (text == "MandehAvalDoreh") return "مانده اول دوره";
                if (text == "GardeshBedehkar") return "گردش بدهکار";
                if (text == "GardeshBestankar") return "گردش بستانکار";
                if (text == "Mandeh") return "مانده";
            }
            // Languages other than "fa" and keys not in the list above reach the base class.
            return base.GetLocal(language, text);
        }
    }
    /// <summary>
    /// Pairs this localizer with Jensiyat.
    /// </summary>
    [LocalizerAttribute(typeof(Jensiyat))]
    public class JensiyatLocalizer : Localizer
    {
        public override string GetLocal(string language, string text)
        {
            if (language == "fa")
            {
                // Returns the same text KarmandLocalizer gives for Jensiyat, so both localizers
                // agree on this key.
                if (text == "Jensiyat") return "جنسیت";
                if (text == "Mard") return "مرد";
                if (text == "Zan") return "زن";
            }
            return base.GetLocal(language, text);
        }
    }
    /// <summary>
    /// Pairs this localizer with Kala; at thirty-one keys its list ties NoeSanadLocalizer's for the
    /// longest in the file, so a non-matching "fa" lookup costs up to thirty-one comparisons.
    /// </summary>
    [LocalizerAttribute(typeof(Kala))]
    public class KalaLocalizer : Localizer
    {
        public override string GetLocal(string language, string text)
        {
            if (language == "fa")
            {
                if (text == "Kala") return "کالا";
                if (text == "Code") return "کد";
                // Onvan yields "نام" here, while ForooshandehLocalizer,
                // DastehDaryaftPardakhtLocalizer and several others return "عنوان" for it.
                if (text == "Onvan") return "نام";
                if (text == "CodeTakhasosi") return "کد تخصصی";
                if (text == "Gorooh") return "گروه";
                if (text == "Malzoomat") return "ملزومات";
                if (text == "TozihatKala") return "توضیحات کالا";
                if (text == "Vahed") return "واحد شمارش فروش";
                if (text == "VahedAnbar") return "واحد شمارش انبار";
                if (text == "ZaribTabdilVahed") return "ضریب تبدیل واحد";
                if (text == "Barcode") return "بارکد";
                if (text == "IranCode") return "ایران کد";
                if (text == "Tozihat") return "توضیحات";
                // GheymatForoosh gives "قیمت فروش" here, but NoeGheymatLocalizer answers the same
                // key with "عادی".
                if (text == "GheymatForoosh") return "قیمت فروش";
                if (text == "GheymatMianginKharid") return "قیمت میانگین خرید";
                // Gheymat and Price are separate keys that both produce "قیمت".
                if (text == "Gheymat") return "قیمت";
                if (text == "GheymatOmdeh") return "قیمت عمده";
                if (text == "GheymatHamkar") return "قیمت همکار";
                if (text == "MashmoolMaliat") return "مشمول مالیات";
                if (text == "MashmoolAvarez") return "مشمول عوارض";
                if (text == "HadeaghalMeghdarKalaDarAnbar") return "حداقل مقدار کالا در انبار";
                if (text == "HadeaksarMeghdarKalaDarAnbar") return "حداکثر مقدار کالا در انبار";
                // The returned text includes a trailing question mark, so it reaches callers
                // exactly as written.
                if (text == "Khedmat") return "خدمت؟";
                if (text == "Mojoodi") return "موجودی";
                if (text == "TaghirGheymatHamkar") return "تغییر قیمت همکار";
                if (text == "TarghirGheymatOmdeh") return "تغییر قیمت عمده";
                if (text == "TaghirGheymat") return "تغییر قیمت";
                if (text == "Price") return "قیمت";
                if (text == "Omoomi") return "اطلاعات عمومی";
                if (text == "Takhasosi") return "اطلاعات تخصصی";
                if (text == "Anbar") return "";
            }
            return base.GetLocal(language, text);
        }
    }
    /// <summary>
    /// Pairs this localizer with Karmand; thirteen keys are checked for "fa".
    /// </summary>
    [LocalizerAttribute(typeof(Karmand))]
    public class KarmandLocalizer : Localizer
    {
        public override string GetLocal(string language, string text)
        {
            if (language == "fa")
            {
                if (text == "Karmand") return "کارمند";
                if (text == "ShomarehPersoneli") return "شماره پرسنلی";
                if (text == "Jensiyat") return "جنسیت";
                if (text == "VazeyatTaahol") return "وضعیت تاهل";
                if (text == "TarikhTaahol") return "تاریخ تاهل";
                if (text == "TedadFarzand") return "تعداد فرزند";
                if (text == "TedadAfradTahtTakafol") return "تعداد افراد تحت تکفل";
                if (text == "ShomarehBimeh") return "شماره بیمه";
                if (text == "ShomarehBimehTakmili") return "شماره بیمه تکمیلی";
                if (text == "SabeghehBimeh") return "سابقه بیمه";
                if (text == "VazeyatNezamVazifeh") return "وضعیت نظام وظیفه";
                if (text == "Nam") return "نام";
                if (text == "NamKhanevadegi") return "نام خانوادگی";
            }
            // Requests this list does not cover are resolved by the base implementation.
            return base.GetLocal(language, text);
        }
    }
    /// <summary>
    /// Pairs this localizer with KartKhan.
    /// </summary>
    [LocalizerAttribute(typeof(KartKhan))]
    public class KartKhanLocalizer : Localizer
    {
        public override string GetLocal(string language, string text)
        {
            if (language == "fa")
            {
                // The list starts with HesabBanki and has no entry for the KartKhan key itself, so
                // that key goes to the base call below even for "fa".
                if (text == "HesabBanki") return "حساب بانکی";
                if (text == "ShomarehTerminal") return "شماره ترمینال";
                if (text == "SerialDastgah") return "سریال دستگاه";
                if (text == "ShomarehPort") return "شماره پورت";
            }
            // Non-"fa" languages and unlisted keys are delegated to the base class.
            return base.GetLocal(language, text);
        }
    }
    /// <summary>
    /// Pairs this localizer with KholasehHesabSandooghdar; eleven keys are compared in order.
    /// </summary>
    [LocalizerAttribute(typeof(KholasehHesabSandooghdar))]
    public class KholasehHesabSandooghdarLocalizer : Localizer
    {
        public override string GetLocal(string language, string text)
        {
            if (language == "fa")
            {
                if (text == "KholasehHesabSandooghdar") return "خلاسه حساب صندوقدار";
                if (text == "NoeSanad") return "نوع سند";
                if (text == "Tedad") return "تعداد";
                if (text == "SarJam") return "سرجمع";
                if (text == "MablaghTasvieh") return "مبلغ تسویه";
                if (text == "Mandeh") return "مانده";
                if (text == "MablaghNaghd") return "مبلغ نقد";
                if (text == "MablaghChek") return "مبلغ چک";
                if (text == "MablaghVariz") return "مبلغ واریز";
                if (text == "MablaghKart") return "مبلغ کارت";
                if (text == "Sanad") return "سند";
            }
            // Anything not matched above reaches the base implementation.
            return base.GetLocal(language, text);
        }
    }
    /// <summary>
    /// Pairs this localizer with KholasehTarafHesabSanad.
    /// </summary>
    [LocalizerAttribute(typeof(KholasehTarafHesabSanad))]
    public class KholasehTarafHesabSanadLocalizer : Localizer
    {
        public override string GetLocal(string language, string text)
        {
            if (language == "fa")
            {
                if (text == "TarafHesab") return "طرف حساب";
                // NoeSanad maps to "نوع سند" here, as it does in
                // KholasehHesabSandooghdarLocalizer, KolAsnadLocalizer and NoeSanadLocalizer.
                if (text == "NoeSanad") return "نوع سند";
                if (text == "Bedehkar") return "بدهکار";
                if (text == "Bestankar") return "بستانکار";
                if (text == "MandehFactor") return "مانده فاکتور";
            }
            // The list has no entry for KholasehTarafHesabSanad, so that key reaches the base
            // call.
            return base.GetLocal(language, text);
        }
    }
    /// <summary>
    /// Pairs this localizer with KolAsnad; it answers three keys.
    /// </summary>
    [LocalizerAttribute(typeof(KolAsnad))]
    public class KolAsnadLocalizer : Localizer
    {
        public override string GetLocal(string language, string text)
        {
            if (language == "fa")
            {
                if (text == "NoeSanad") return "نوع سند";
                if (text == "ShomarehSanad") return "شماره سند";
                if (text == "Tarikh") return "تاریخ";
            }
            return base.GetLocal(language, text);
        }
    }
    /// <summary>
    /// Pairs this localizer with Malzoomat.
    /// </summary>
    [LocalizerAttribute(typeof(Malzoomat))]
    public class MalzoomatLocalizer : Localizer
    {
        public override string GetLocal(string language, string text)
        {
            if (language == "fa")
            {
                // Gives the same text KalaLocalizer returns for Malzoomat.
                if (text == "Malzoomat") return "ملزومات";
                if (text == "Baleh") return "بله";
                if (text == "Kheyr") return "خیر";
            }
            return base.GetLocal(language, text);
        }
    }
    /// <summary>
    /// Pairs this localizer with MashmoolBand.
    /// </summary>
    [LocalizerAttribute(typeof(MashmoolBand))]
    public class MashmoolBandLocalizer : Localizer
    {
        public override string GetLocal(string language, string text)
        {
            if (language == "fa")
            {
                if (text == "MashmoolBand") return "مشمول بند";
                // Sherkat gives "شرکت" here, the same result NoeMalekiyatLocalizer returns for
                // that key.
                if (text == "Sherkat") return "شرکت";
                if (text == "Alef") return "الف";
                if (text == "Be") return "ب";
                if (text == "Jim") return "ج";
            }
            return base.GetLocal(language, text);
        }
    }
    /// <summary>
    /// Pairs this localizer with Naghdi; only two keys are answered.
    /// </summary>
    [LocalizerAttribute(typeof(Naghdi))]
    public class NaghdiLocalizer : Localizer
    {
        public override string GetLocal(string language, string text)
        {
            if (language == "fa")
            {
                if (text == "Naghdi") return "نقدی";
                if (text == "Mablagh") return "مبلغ";
            }
            return base.GetLocal(language, text);
        }
    }
    /// <summary>
    /// Pairs this localizer with NoeChek.
    /// </summary>
    [LocalizerAttribute(typeof(NoeChek))]
    public class NoeChekLocalizer : Localizer
    {
        public override string GetLocal(string language, string text)
        {
            if (language == "fa")
            {
                // Gives the same text ChekLocalizer returns for NoeChek.
                if (text == "NoeChek") return "نوع چک";
                if (text == "Aadi") return "عادی";
                if (text == "Tazmini") return "تضمینی";
            }
            return base.GetLocal(language, text);
        }
    }
    /// <summary>
    /// Pairs this localizer with NoeDaryaftPardakht.
    /// </summary>
    [LocalizerAttribute(typeof(NoeDaryaftPardakht))]
    public class NoeDaryaftPardakhtLocalizer : Localizer
    {
        public override string GetLocal(string language, string text)
        {
            if (language == "fa")
            {
                if (text == "NoeDaryaftPardakht") return "نوع دریافت پرداخت";
                if (text == "Onvan") return "عنوان";
                if (text == "DastehDaryaftPardakht") return "دسته دریافت پرداخت";
            }
            // Unlisted keys and languages other than "fa" go to the base class.
            return base.GetLocal(language, text);
        }
    }
    /// <summary>
    /// Pairs this localizer with NoeFaaliyat; four keys are checked.
    /// </summary>
    [LocalizerAttribute(typeof(NoeFaaliyat))]
    public class NoeFaaliyatLocalizer : Localizer
    {
        public override string GetLocal(string language, string text)
        {
            if (language == "fa")
            {
                if (text == "NoeFaaliyat") return "نوع فعالیت";
                if (text == "Moshtari") return "مشتری";
                if (text == "TaminKonandeh") return "تامین کننده";
                if (text == "Hardo") return "هردو";
            }
            return base.GetLocal(language, text);
        }
    }
    /// <summary>
    /// Pairs this localizer with NoeForoosh.
    /// </summary>
    [LocalizerAttribute(typeof(NoeForoosh))]
    public class NoeForooshLocalizer : Localizer
    {
        public override string GetLocal(string language, string text)
        {
            if (language == "fa")
            {
                if (text == "NoeForoosh") return "نوع فروش";
                if (text == "Onvan") return "عنوان";
                if (text == "DarsadTakhfif") return "درصد تخفیف";
            }
            return base.GetLocal(language, text);
        }
    }
    /// <summary>
    /// Pairs this localizer with NoeGheymat.
    /// </summary>
    [LocalizerAttribute(typeof(NoeGheymat))]
    public class NoeGheymatLocalizer : Localizer
    {
        public override string GetLocal(string language, string text)
        {
            if (language == "fa")
            {
                if (text == "NoeGheymat") return "نوع قیمت";
                // The three price keys get short labels here, such as "عادی" for GheymatForoosh,
                // where KalaLocalizer gives the full "قیمت فروش" for the same key.
                if (text == "GheymatForoosh") return "عادی";
                if (text == "GheymatOmdeh") return "عمده";
                if (text == "GheymatHamkar") return "همکار";
            }
            return base.GetLocal(language, text);
        }
    }
    /// <summary>
    /// Pairs this localizer with NoeHesabBanki.
    /// </summary>
    [LocalizerAttribute(typeof(NoeHesabBanki))]
    public class NoeHesabBankiLocalizer : Localizer
    {
        public override string GetLocal(string language, string text)
        {
            if (language == "fa")
            {
                if (text == "NoeHesabBanki") return "نوع حساب بانکی";
                if (text == "Onvan") return "عنوان";
                if (text == "DastehChekDarad") return "دسته چک دارد";
            }
            return base.GetLocal(language, text);
        }
    }
    /// <summary>
    /// Pairs this localizer with NoeKarmand.
    /// </summary>
    [LocalizerAttribute(typeof(NoeKarmand))]
    public class NoeKarmandLocalizer : Localizer
    {
        public override string GetLocal(string language, string text)
        {
            if (language == "fa")
            {
                if (text == "NoeKarmand") return "نوع کارمند";
                // Forooshandeh returns the same text that ForooshandehLocalizer gives for its own
                // name.
                if (text == "Forooshandeh") return "فروشنده";
                if (text == "Sandooghdar") return "صندوقدار";
            }
            return base.GetLocal(language, text);
        }
    }
    /// <summary>
    /// Pairs this localizer with NoeKart; four keys are answered for "fa".
    /// </summary>
    [LocalizerAttribute(typeof(NoeKart))]
    public class NoeKartLocalizer : Localizer
    {
        public override string GetLocal(string language, string text)
        {
            if (language == "fa")
            {
                if (text == "NoeKart") return "نوع کارت";
                if (text == "BankShahr") return "بانک شهر";
                if (text == "BankParsian") return "بانک پارسیان";
                if (text == "IranKish") return "ایران کیش";
            }
            return base.GetLocal(language, text);
        }
    }
    /// <summary>
    /// Pairs this localizer with NoeMalekiyat.
    /// </summary>
    [LocalizerAttribute(typeof(NoeMalekiyat))]
    public class NoeMalekiyatLocalizer : Localizer
    {
        public override string GetLocal(string language, string text)
        {
            if (language == "fa")
            {
                if (text == "NoeMalekiyat") return "نوع مالکیت";
                if (text == "Sherkat") return "شرکت";
                if (text == "Nahad") return "نهاد";
                if (text == "Sazman") return "سازمان";
                if (text == "VahedSenfi") return "واحد صنفی";
            }
            return base.GetLocal(language, text);
        }
    }
    /// <summary>
    /// Pairs this localizer with NoeSanad; its thirty-one keys are compared one by one, so a key
    /// near the end costs nearly that many comparisons.
    /// </summary>
    [LocalizerAttribute(typeof(NoeSanad))]
    public class NoeSanadLocalizer : Localizer
    {
        public override string GetLocal(string language, string text)
        {
            if (language == "fa")
            {
                if (text == "NoeSanad") return "نوع سند";
                if (text == "FactorForoosh") return "فاکتور فروش";
                if (text == "PishFactor") return "پیش فاکتور";
                if (text == "BargashtAzForoosh") return "برگشت از فروش";
                if (text == "FactorKharid") return "فاکتور خرید";
                // OdatKharid yields "مرجوعی خرید" here but "عودت خرید" in OdatKharidLocalizer.
                if (text == "OdatKharid") return "مرجوعی خرید";
                if (text == "SanadTasvieh") return "سند تسویه";
                if (text == "Daryaft") return "دریافت";
                if (text == "Pardakht") return "پرداخت";
                if (text == "SanadAnbar") return "سند انبار";
                if (text == "SanadAnbarGardani") return "سند انبارگردانی";
                if (text == "PardakhtAzSandoogh") return "پرداخت از صندوق";
                if (text == "PardakhtAzSandooghMarkazi") return "پرداخت از صندوق مرکزی";
                if (text == "PardakhtAzHesab") return "پرداخت از حساب";
                // The key HesabBeHesab returns "بانک به بانک".
                if (text == "HesabBeHesab") return "بانک به بانک";
                if (text == "SharjSandoogh") return "شارژ صندوق";
                if (text == "SandooghBeSandooghMarkazi") return "صندوق به صندوق مرکزی";
                if (text == "BankBeSandoogh") return "بانک به صندوق";
                if (text == "SandooghBeBank") return "صندوق به بانک";
                if (text == "SanadHesabSandooghdar") return "سند حساب صندوقدار";
                if (text == "SharjAzSandoogh") return "شارژ از صندوق";
                if (text == "SanadEnteghali") return "سند انتقالی";
                if (text == "PardakhtBeSayer") return "پرداخت به سایر";
                if (text == "SanadHazineh") return "سند هزینه";
                if (text == "DaryaftDarSandooghMarkazi") return "دریافت در صندوق مرکزی";
                if (text == "DaryaftDarSandoogh") return "دریافت در صندوق";
                if (text == "DaryaftAzSayer") return "دریافت از سایر";
                if (text == "DaryaftDarBank") return "دریافت در بانک";
                if (text == "PardakhtAzTasvieh") return "پرداخت از تسویه";
                if (text == "DaryaftAzTasvieh") return "دریافت از تسویه";
                if (text == "SanadDaramad") return "سند درآمد";
            }
            // Only keys outside the list above, or languages other than "fa", reach the base
            // implementation.
            return base.GetLocal(language, text);
        }
    }
    /// <summary>
    /// Pairs this localizer with NoeSherkat.
    /// </summary>
    [LocalizerAttribute(typeof(NoeSherkat))]
    public class NoeSherkatLocalizer : Localizer
    {
        public override string GetLocal(string language, string text)
        {
            if (language == "fa")
            {
                if (text == "NoeSherkat") return "نوع شرکت";
                if (text == "Haghighi") return "حقیقی";
                if (text == "Hoghooghi") return "حقوقی";
            }
            return base.GetLocal(language, text);
        }
    }
    /// <summary>
    /// Pairs this localizer with NoeVajh.
    /// </summary>
    [LocalizerAttribute(typeof(NoeVajh))]
    public class NoeVajhLocalizer : Localizer
    {
        public override string GetLocal(string language, string text)
        {
            if (language == "fa")
            {
                if (text == "NoeVajh") return "نوع وجه";
                if (text == "Chek") return "چک";
                // DaryaftiKartKhan, ElamiehVarizYaBardasht and Naghdi give the same text their own
                // localizers return for their type names.
                if (text == "DaryaftiKartKhan") return "دریافتی کارتخوان";
                if (text == "ElamiehVarizYaBardasht") return "اعلامیه واریز یا برداشت";
                if (text == "Naghdi") return "نقدی";
            }
            return base.GetLocal(language, text);
        }
    }
    /// <summary>
    /// Pairs this localizer with OdatKharid.
    /// </summary>
    [LocalizerAttribute(typeof(OdatKharid))]
    public class OdatKharidLocalizer : Localizer
    {
        public override string GetLocal(string language, string text)
        {
            if (language == "fa")
            {
                if (text == "OdatKharid") return "عودت خرید";
                if (text == "ShomarehFactorKharidMarja") return "شماره فاکتور خرید مرجع";
                if (text == "Radifha") return "ردیفها";
            }
            return base.GetLocal(language, text);
        }
    }
    /// <summary>
    /// Pairs this localizer with OdatTransaction.
    /// </summary>
    [LocalizerAttribute(typeof(OdatTransaction))]
    public class OdatTransactionLocalizer : Localizer
    {
        public override string GetLocal(string language, string text)
        {
            if (language == "fa")
            {
                if (text == "TarikhOdat") return "تاریخ عودت";
                if (text == "Sandoogh") return "صندوق";
                // The class's own key is answered with the shorter "عودت" rather than the type
                // name.
                if (text == "OdatTransaction") return "عودت";
            }
            return base.GetLocal(language, text);
        }
    }
    /// <summary>
    /// Pairs this localizer with Pardakht.
    /// </summary>
    [LocalizerAttribute(typeof(Pardakht))]
    public class PardakhtLocalizer : Localizer
    {
        public override string GetLocal(string language, string text)
        {
            if (language == "fa")
            {
                // Pardakht gives "پرداخت", the same text NoeSanadLocalizer returns for that key.
                if (text == "Pardakht") return "پرداخت";
            }
            // Every other request for this type, in any language, is resolved by the base class.
            return base.GetLocal(language, text);
        }
    }


}
