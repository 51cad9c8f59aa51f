using System.ComponentModel.DataAnnotations;

using Commons.Foundation;
using Commons.Reactive;
using NHibernate;
using Mercury.Framework;
using Mercury.Json;

namespace Forooshgah
{
    /// <summary>
    /// Values start at 1 in this and every enum below, so a default zero never matches a member;
    /// the numbers are the stored values and must not be renumbered.
    /// </summary>
    public enum GoroohDaryaftPardakht : int 
    {
        /// <summary>
        /// هزینه
        /// </summary>
        [NamedAttribute("Hazineh")]
        Hazineh = 1,
        /// <summary>
        /// درآمد
        /// </summary>
        [NamedAttribute("Daramad")]
        Daramad = 2,
    }

    public enum Jensiyat : int 
    {
        /// <summary>
        /// مرد
        /// </summary>
        [NamedAttribute("Mard")]
        Mard = 1,
        /// <summary>
        /// زن
        /// </summary>
        [NamedAttribute("Zan")]
        Zan = 2,
    }

    public enum Malzoomat : int 
    {
        /// <summary>
        /// بله
        /// </summary>
        [NamedAttribute("Baleh")]
        Baleh = 1,
        /// <summary>
        /// خیر
        /// </summary>
        [NamedAttribute("Kheyr")]
        Kheyr = 2,
    }

    /// <summary>
    /// A category that starts with a company value and then runs through lettered bands in order 2
    /// to 4.
    /// </summary>
    public enum MashmoolBand : int 
    {
        /// <summary>
        /// شرکت
        /// </summary>
        [NamedAttribute("Sherkat")]
        Sherkat = 1,
        /// <summary>
        /// الف
        /// </summary>
        [NamedAttribute("Alef")]
        Alef = 2,
        /// <summary>
        /// ب
        /// </summary>
        [NamedAttribute("Be")]
        Be = 3,
        /// <summary>
        /// ج
        /// </summary>
        [NamedAttribute("Jim")]
        Jim = 4,
    }

    /// <summary>
    /// Nadarad is an explicit "none" value at 1 instead of relying on zero.
    /// </summary>
    public enum NoeBahreh : int 
    {
        /// <summary>
        /// ندارد
        /// </summary>
        [NamedAttribute("Nadarad")]
        Nadarad = 1,
        /// <summary>
        /// ماهانه
        /// </summary>
        [NamedAttribute("Mahaneh")]
        Mahaneh = 2,
        /// <summary>
        /// سالانه
        /// </summary>
        [NamedAttribute("Salaneh")]
        Salaneh = 3,
    }

    public enum NoeChek : int 
    {
        /// <summary>
        /// عادی
        /// </summary>
        [NamedAttribute("Aadi")]
        Aadi = 1,
        /// <summary>
        /// تضمینی
        /// </summary>
        [NamedAttribute("Tazmini")]
        Tazmini = 2,
    }

    public enum NoeErtebatKartKhan : int 
    {
        /// <summary>
        /// لن
        /// </summary>
        [NamedAttribute("Lan")]
        Lan = 1,
        /// <summary>
        /// سریال
        /// </summary>
        [NamedAttribute("Serial")]
        Serial = 2,
    }

    /// <summary>
    /// Hardo and HichKodam cover both and neither; code that tests for customer or supplier has to
    /// include Hardo.
    /// </summary>
    public enum NoeFaaliyat : int 
    {
        /// <summary>
        /// مشتری
        /// </summary>
        [NamedAttribute("Moshtari")]
        Moshtari = 1,
        /// <summary>
        /// تامین کننده
        /// </summary>
        [NamedAttribute("TaminKonandeh")]
        TaminKonandeh = 2,
        /// <summary>
        /// هر دو
        /// </summary>
        [NamedAttribute("Hardo")]
        Hardo = 3,
        /// <summary>
        /// هیچکدام
        /// </summary>
        [NamedAttribute("HichKodam")]
        HichKodam = 4,
    }

    /// <summary>
    /// Gheymat4 is a fourth price level with no descriptive name; its number must stay 4.
    /// </summary>
    public enum NoeGheymat : int 
    {
        /// <summary>
        /// قیمت فروش
        /// </summary>
        [NamedAttribute("GheymatForoosh")]
        GheymatForoosh = 1,
        /// <summary>
        /// قیمت عمده
        /// </summary>
        [NamedAttribute("GheymatOmdeh")]
        GheymatOmdeh = 2,
        /// <summary>
        /// قیمت همکار
        /// </summary>
        [NamedAttribute("GheymatHamkar")]
        GheymatHamkar = 3,
        /// <summary>
        /// قیمت 4
        /// </summary>
        [NamedAttribute("Gheymat4")]
        Gheymat4 = 4,
    }

    public enum NoeKarmand : int 
    {
        /// <summary>
        /// فروشنده
        /// </summary>
        [NamedAttribute("Forooshandeh")]
        Forooshandeh = 1,
        /// <summary>
        /// سندوقدار
        /// </summary>
        [NamedAttribute("Sandooghdar")]
        Sandooghdar = 2,
        /// <summary>
        /// پیک
        /// </summary>
        [NamedAttribute("Peyk")]
        Peyk = 3,
    }

    /// <summary>
    /// Card and terminal providers; 13 and 14 follow the numbered sequence, so new entries should
    /// take the next free number.
    /// </summary>
    public enum NoeKart : int 
    {
        /// <summary>
        /// بانک شهر
        /// </summary>
        [NamedAttribute("BankShahr")]
        BankShahr = 1,
        /// <summary>
        /// بانک پارسیان
        /// </summary>
        [NamedAttribute("BankParsian")]
        BankParsian = 2,
        /// <summary>
        /// ایران کیش
        /// </summary>
        [NamedAttribute("IranKish")]
        IranKish = 3,
        /// <summary>
        /// بانک سامان
        /// </summary>
        [NamedAttribute("BankSaman")]
        BankSaman = 4,
        /// <summary>
        /// بانک سپه
        /// </summary>
        [NamedAttribute("BankSepah")]
        BankSepah = 5,
        /// <summary>
        /// بانک ملت
        /// </summary>
        [NamedAttribute("BankMellat")]
        BankMellat = 6,
        /// <summary>
        /// بانک ملی
        /// </summary>
        [NamedAttribute("BankMelli")]
        BankMelli = 7,
        /// <summary>
        /// بانک آینده
        /// </summary>
        [NamedAttribute("BankAyandeh")]
        BankAyandeh = 8,
        /// <summary>
        /// بانک صادرات
        /// </summary>
        [NamedAttribute("BankSaderat")]
        BankSaderat = 9,
        /// <summary>
        /// بانک کشاورزی
        /// </summary>
        [NamedAttribute("BankKeshavarzi")]
        BankKeshavarzi = 10,
        /// <summary>
        /// بانک پاسارگاد
        /// </summary>
        [NamedAttribute("BankPasargad")]
        BankPasargad = 11,
        /// <summary>
        /// بانک اقتصاد نوین
        /// </summary>
        [NamedAttribute("BankEghtesadNovin")]
        BankEghtesadNovin = 12,
        /// <summary>
        /// سپهر
        /// </summary>
        [NamedAttribute("Sepehr")]
        Sepehr = 13,
        /// <summary>
        /// OmidPay
        /// </summary>
        [NamedAttribute("OmidPay")]
        OmidPay = 14,
    }

    public enum NoeMalekiyat : int 
    {
        /// <summary>
        /// شرکت
        /// </summary>
        [NamedAttribute("Sherkat")]
        Sherkat = 1,
        /// <summary>
        /// نهاد
        /// </summary>
        [NamedAttribute("Nahad")]
        Nahad = 2,
        /// <summary>
        /// سازمان
        /// </summary>
        [NamedAttribute("Sazman")]
        Sazman = 3,
        /// <summary>
        /// واحد صنفی
        /// </summary>
        [NamedAttribute("VahedSenfi")]
        VahedSenfi = 4,
    }

    /// <summary>
    /// A counterparty's tax category; 4 is the final-consumer case.
    /// </summary>
    public enum NoeMaliatTarafHesab : int 
    {
        /// <summary>
        /// مودی مشمول سبت نام در نظام مالیاتی
        /// </summary>
        [NamedAttribute("MoadiMashmoolSabtNamDarNezamMaliati")]
        MoadiMashmoolSabtNamDarNezamMaliati = 1,
        /// <summary>
        /// مشمولین حقیقی ماده 81
        /// </summary>
        [NamedAttribute("MashmoolinHaghighiMadeh81")]
        MashmoolinHaghighiMadeh81 = 2,
        /// <summary>
        /// مشمول سبت نام در نظام مالیاتی نیست
        /// </summary>
        [NamedAttribute("MashmoolSabtNamDarNezamMaliatiNist")]
        MashmoolSabtNamDarNezamMaliatiNist = 3,
        /// <summary>
        /// مصرف کننده نهایی
        /// </summary>
        [NamedAttribute("MasrafKonandehNahaei")]
        MasrafKonandehNahaei = 4,
    }

    /// <summary>
    /// نوع سند
    /// </summary>
    public enum NoeSanad : int 
    {
        /// <summary>
        /// فاکتور فروش
        /// </summary>
        [NamedAttribute("FactorForoosh")]
        FactorForoosh = 1,
        /// <summary>
        /// پیش فاکتور
        /// </summary>
        [NamedAttribute("PishFactor")]
        PishFactor = 2,
        /// <summary>
        /// برگشت از فروش
        /// </summary>
        [NamedAttribute("BargashtAzForoosh")]
        BargashtAzForoosh = 3,
        /// <summary>
        /// فاکتور خرید
        /// </summary>
        [NamedAttribute("FactorKharid")]
        FactorKharid = 4,
        /// <summary>
        /// عودت خرید
        /// </summary>
        [NamedAttribute("OdatKharid")]
        OdatKharid = 5,
        /// <summary>
        /// سند تسویه
        /// </summary>
        [NamedAttribute("SanadTasvieh")]
        SanadTasvieh = 6,
        /// <summary>
        /// دریافت
        /// </summary>
        [NamedAttribute("Daryaft")]
        Daryaft = 7,
        /// <summary>
        /// پرداخت
        /// </summary>
        [NamedAttribute("Pardakht")]
        Pardakht = 8,
        /// <summary>
        /// سند انبار
        /// </summary>
        [NamedAttribute("SanadAnbar")]
        SanadAnbar = 9,
        /// <summary>
        /// سند انبارگردانی
        /// </summary>
        [NamedAttribute("SanadAnbarGardani")]
        SanadAnbarGardani = 10,
        /// <summary>
        /// حساب به حساب
        /// </summary>
        [NamedAttribute("HesabBeHesab")]
        HesabBeHesab = 11,
        /// <summary>
        /// شارژ سندوق
        /// </summary>
        [NamedAttribute("SharjSandoogh")]
        SharjSandoogh = 12,
        /// <summary>
        /// سندوق به سندوق مرکزی
        /// </summary>
        [NamedAttribute("SandooghBeSandooghMarkazi")]
        SandooghBeSandooghMarkazi = 13,
        /// <summary>
        /// بانک به صندوق
        /// </summary>
        [NamedAttribute("BankBeSandoogh")]
        BankBeSandoogh = 14,
        /// <summary>
        /// صندوق به بانک
        /// </summary>
        [NamedAttribute("SandooghBeBank")]
        SandooghBeBank = 15,
        /// <summary>
        /// سند حساب سندوقدار
        /// </summary>
        [NamedAttribute("SanadHesabSandooghdar")]
        SanadHesabSandooghdar = 16,
        /// <summary>
        /// شارژ از سندوق
        /// </summary>
        [NamedAttribute("SharjAzSandoogh")]
        SharjAzSandoogh = 17,
        /// <summary>
        /// سند انتقالی
        /// </summary>
        [NamedAttribute("SanadEnteghali")]
        SanadEnteghali = 18,
        /// <summary>
        /// پرداخت به مشتری
        /// </summary>
        [NamedAttribute("PardakhtBeMoshtari")]
        PardakhtBeMoshtari = 19,
        /// <summary>
        /// پرداخت به تامین کننده
        /// </summary>
        [NamedAttribute("PardakhtBeTaminKonandeh")]
        PardakhtBeTaminKonandeh = 20,
        /// <summary>
        /// پرداخت به سایر
        /// </summary>
        [NamedAttribute("PardakhtBeSayer")]
        PardakhtBeSayer = 21,
        /// <summary>
        /// پرداخت از تسویه
        /// </summary>
        [NamedAttribute("PardakhtAzTasvieh")]
        PardakhtAzTasvieh = 22,
        /// <summary>
        /// سند هزینه
        /// </summary>
        [NamedAttribute("SanadHazineh")]
        SanadHazineh = 23,
        /// <summary>
        /// دریافت از مشتری
        /// </summary>
        [NamedAttribute("DaryaftAzMoshtari")]
        DaryaftAzMoshtari = 24,
        /// <summary>
        /// دریافت از تامین کننده
        /// </summary>
        [NamedAttribute("DaryaftAzTaminKonandeh")]
        DaryaftAzTaminKonandeh = 25,
        /// <summary>
        /// دریافت از سایر
        /// </summary>
        [NamedAttribute("DaryaftAzSayer")]
        DaryaftAzSayer = 26,
        /// <summary>
        /// دریافت از تسویه
        /// </summary>
        [NamedAttribute("DaryaftAzTasvieh")]
        DaryaftAzTasvieh = 27,
        /// <summary>
        /// سند درآمد
        /// </summary>
        [NamedAttribute("SanadDaramad")]
        SanadDaramad = 28,
        /// <summary>
        /// سفارش
        /// </summary>
        [NamedAttribute("Sefaresh")]
        Sefaresh = 29,
        /// <summary>
        /// دریافت امانی
        /// </summary>
        [NamedAttribute("DaryaftAmani")]
        DaryaftAmani = 30,
        /// <summary>
        /// دفترچه اقساطی
        /// </summary>
        [NamedAttribute("DaftarchehAghsat")]
        DaftarchehAghsat = 31,
    }

    public enum NoeSherkat : int 
    {
        /// <summary>
        /// حقیقی
        /// </summary>
        [NamedAttribute("Haghighi")]
        Haghighi = 1,
        /// <summary>
        /// حقوقی
        /// </summary>
        [NamedAttribute("Hoghooghi")]
        Hoghooghi = 2,
    }

    /// <summary>
    /// Chooses how a discount amount is read: Darsadi as a percentage, Mablaghi as a fixed amount.
    /// </summary>
    public enum NoeTakhfif : int 
    {
        /// <summary>
        /// درصدی
        /// </summary>
        [NamedAttribute("Darsadi")]
        Darsadi = 1,
        /// <summary>
        /// مبلغی
        /// </summary>
        [NamedAttribute("Mablaghi")]
        Mablaghi = 2,
    }

    /// <summary>
    /// TakhfifNaghdi is a payment kind in its own right, so totals by payment method include cash
    /// discounts.
    /// </summary>
    public enum NoeVajh : int 
    {
        /// <summary>
        /// چک
        /// </summary>
        [NamedAttribute("Chek")]
        Chek = 1,
        /// <summary>
        /// دریافتی کارت خوان
        /// </summary>
        [NamedAttribute("DaryaftiKartKhan")]
        DaryaftiKartKhan = 2,
        /// <summary>
        /// الامیه واریز یا برداشت
        /// </summary>
        [NamedAttribute("ElamiehVarizYaBardasht")]
        ElamiehVarizYaBardasht = 3,
        /// <summary>
        /// نقدی
        /// </summary>
        [NamedAttribute("Naghdi")]
        Naghdi = 4,
        /// <summary>
        /// تخفیف نقدی
        /// </summary>
        [NamedAttribute("TakhfifNaghdi")]
        TakhfifNaghdi = 5,
    }

    public enum Tabeiat : int 
    {
        /// <summary>
        /// ایرانی
        /// </summary>
        [NamedAttribute("Irani")]
        Irani = 1,
        /// <summary>
        /// خارجی
        /// </summary>
        [NamedAttribute("Khareji")]
        Khareji = 2,
    }

    /// <summary>
    /// ListSiah and Badhesab are extra states beyond active and inactive; they must be checked on
    /// their own, not as a subtype of GheirFaal.
    /// </summary>
    public enum Vazeyat : int 
    {
        /// <summary>
        /// فعال
        /// </summary>
        [NamedAttribute("Faal")]
        Faal = 1,
        /// <summary>
        /// غیر فعال
        /// </summary>
        [NamedAttribute("GheirFaal")]
        GheirFaal = 2,
        /// <summary>
        /// لیست سیاه
        /// </summary>
        [NamedAttribute("ListSiah")]
        ListSiah = 3,
        /// <summary>
        /// بدهکار بد حساب
        /// </summary>
        [NamedAttribute("Badhesab")]
        Badhesab = 4,
    }

    /// <summary>
    /// Cheque states are numbered rather than ordered by flow; code must not compare them with &lt;
    /// or &gt; as if they were stages.
    /// </summary>
    public enum VazeyatChek : int 
    {
        /// <summary>
        /// نزد صندوق
        /// </summary>
        [NamedAttribute("NazdSandoogh")]
        NazdSandoogh = 1,
        /// <summary>
        /// وگذار شده
        /// </summary>
        [NamedAttribute("VagozarShodeh")]
        VagozarShodeh = 2,
        /// <summary>
        /// وصول شده
        /// </summary>
        [NamedAttribute("VosoolShodeh")]
        VosoolShodeh = 3,
        /// <summary>
        /// عودت شده
        /// </summary>
        [NamedAttribute("OdatShodeh")]
        OdatShodeh = 4,
        /// <summary>
        /// برگشت شده
        /// </summary>
        [NamedAttribute("BargashtShodeh")]
        BargashtShodeh = 5,
        /// <summary>
        /// خرج شده
        /// </summary>
        [NamedAttribute("KharjShodeh")]
        KharjShodeh = 6,
        /// <summary>
        /// مسترد شده
        /// </summary>
        [NamedAttribute("MostaradShodeh")]
        MostaradShodeh = 7,
        /// <summary>
        /// تحویل شده
        /// </summary>
        [NamedAttribute("TahvilShodeh")]
        TahvilShodeh = 8,
        /// <summary>
        /// صادر شده
        /// </summary>
        [NamedAttribute("SaderShodeh")]
        SaderShodeh = 9,
        /// <summary>
        /// نقد شده
        /// </summary>
        [NamedAttribute("NaghdShodeh")]
        NaghdShodeh = 10,
    }

    public enum VazeyatNezamVazifeh : int 
    {
        /// <summary>
        /// معافیت پزشکی
        /// </summary>
        [NamedAttribute("MoafiyatPezeshki")]
        MoafiyatPezeshki = 1,
        /// <summary>
        /// خرید خدمت
        /// </summary>
        [NamedAttribute("KharidKhedmat")]
        KharidKhedmat = 2,
        /// <summary>
        /// کفالت
        /// </summary>
        [NamedAttribute("Kefalat")]
        Kefalat = 3,
        /// <summary>
        /// خدمت رفته
        /// </summary>
        [NamedAttribute("KhedmatRafteh")]
        KhedmatRafteh = 4,
    }

    public enum VazeyatSabtNamCodeEghtesadi : int 
    {
        /// <summary>
        /// نام کاربری دارم
        /// </summary>
        [NamedAttribute("NamKarbariDaram")]
        NamKarbariDaram = 1,
        /// <summary>
        /// کد رهگیری دارم
        /// </summary>
        [NamedAttribute("CodeRahgiriDaram")]
        CodeRahgiriDaram = 2,
        /// <summary>
        /// پیش ثبت نام نکرده ام
        /// </summary>
        [NamedAttribute("PishSabtNamNakardeham")]
        PishSabtNamNakardeham = 3,
    }

    /// <summary>
    /// Order states that appear to run in sequence from issue to settlement.
    /// </summary>
    public enum VazeyatSefaresh : int 
    {
        /// <summary>
        /// صادر شده
        /// </summary>
        [NamedAttribute("SaderShodeh")]
        SaderShodeh = 1,
        /// <summary>
        /// پیش دریافت شده
        /// </summary>
        [NamedAttribute("PishDaryaftShodeh")]
        PishDaryaftShodeh = 2,
        /// <summary>
        /// فاکتور شده
        /// </summary>
        [NamedAttribute("FactorShodeh")]
        FactorShodeh = 3,
        /// <summary>
        /// تسویه شده
        /// </summary>
        [NamedAttribute("TasviehShodeh")]
        TasviehShodeh = 4,
    }

    public enum VazeyatTaahol : int 
    {
        /// <summary>
        /// متاهل
        /// </summary>
        [NamedAttribute("Moteahel")]
        Moteahel = 1,
        /// <summary>
        /// مجرد
        /// </summary>
        [NamedAttribute("Mojarad")]
        Mojarad = 2,
    }

    public enum VazeyatTasvieh : int 
    {
        /// <summary>
        /// تسویه شده
        /// </summary>
        [NamedAttribute("TasviehShodeh")]
        TasviehShodeh = 1,
        /// <summary>
        /// تسویه نشده
        /// </summary>
        [NamedAttribute("TasviehNashodeh")]
        TasviehNashodeh = 2,
    }

}
