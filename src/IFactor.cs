/*
 * Declares the contract for a document, or factor, record that extends IEntityObject. It carries
 * header data, rows held in an EList of RadifSanadKala, totals, settlement state, discounts,
 * tax-submission fields and links to parties. Each action method sits beside a query member whose
 * name adds Available, such as TasviehNaghdi with TasviehNaghdiAvailable and Ebtal with
 * EbtalAvailable. Only signatures are declared here, so every behaviour comes from the
 * implementing classes.
 */
using System;
using System.Collections.Generic;
using Mercury.Framework;
using Commons.Reactive;

namespace Forooshgah
{
    public interface IFactor : IEntityObject
    {
        int ShomarehSanad { get; set; }
        DateTime? Tarikh { get; set; }
        string TarikhShamsi { get; set; }
        /// <summary>
        /// Nullable, so an unset document type stays separate from every NoeSanad member, because
        /// those members start at 1 and 0 is not one of them.
        /// </summary>
        NoeSanad? NoeSanad { get; set; }
        string Tozihat { get; set; }
        EList<RadifSanadKala> Radifha { get; set; }
        Anbar Anbar { get; set; }
        Karmand Sandooghdar { get; set; }
        decimal JamBahayeKol { get; set; }
        decimal JamAvarez { get; set; }
        decimal JamMaliat { get; set; }
        decimal MablaghTakhfif { get; set; }
        decimal KerayehHaml { get; set; }
        decimal SarJam { get; set; }
        DateTime? TarikhTasvieh { get; set; }
        /// <summary>
        /// Null stands apart from both VazeyatTasvieh members, TasviehShodeh (1) and
        /// TasviehNashodeh (2).
        /// </summary>
        VazeyatTasvieh? VazeyatTasvieh { get; set; }
        decimal MablaghTasvieh { get; set; }
        decimal Mandeh { get; set; }
        /// <summary>
        /// These flags are three-state, so null can be told apart from an explicit false.
        /// </summary>
        bool? EhtesabMaliat { get; set; }
        bool? EhtesabAvarez { get; set; }
        decimal JamMaliatMohasebehShodeh { get; set; }
        decimal JamAvarezMohasebehShodeh { get; set; }
        decimal KhordehPool { get; set; }
        decimal SarJamMohasebehShodeh { get; set; }
        bool? MohasebehKhordehPool { get; set; }
        TarafHesab TarafMoghabel { get; set; }
        SanadDaryaftPardakht Tasvieh { get; set; }
        int ShomarehSanadMarja { get; set; }
        int ShomarehSefareshMarja { get; set; }
        int ShomarehFactorAsli { get; set; }
        DateTime? TarikhFactorAsli { get; set; }
        void TasviehNaghdi();
        /// <summary>
        /// Both flags default to false, so callers may omit them. The call returns the
        /// SanadDaryaftPardakht it produces, unlike TasviehNaghdi, which returns nothing.
        /// </summary>
        SanadDaryaftPardakht TasviehGheyrNaghdi(bool ezafehVariziPardakhtShavad = false, bool beHesabShakhsEzafehShavad = false);
        bool TasviehNaghdiAvailable();
        bool TasviehGheyrNaghdiAvailable();
        bool EbtalAvailable();
        void Ebtal();
        void ValidateForTaligh();
        void TakhfifDarsadi(decimal darsadTakhfif);
        void TakhfifMablaghi(decimal mablaghTakhfif);
        void HazfTakhfif();
        /// <summary>
        /// The isDarsadi flag selects between the two discount forms that TakhfifDarsadi and
        /// TakhfifMablaghi apply, matching NoeTakhfif's Darsadi and Mablaghi.
        /// </summary>
        void ValidateTakhfif(bool isDarsadi, decimal takhfif);
        bool TasviehBaChekAvailable { get; }
        bool TasviehBaChekNazdSandooghAvailable { get; }
        bool TasviehBaCardAvailable { get; }
        bool TasviehBaElamiehVarizAvailable { get; }
        bool TasviehNaghdAvailable { get; }
        bool NesyehAvailable { get; }
        bool BargashtAvailable { get; }
        bool FactorAvailable { get; }
        bool TalighAvailable { get; }
        /// <summary>
        /// Unlike the Available flags, which are read-only, this flag also has a setter.
        /// </summary>
        bool AnyPropertyChanged { get; set; }
        string EbtalErrors { get; }
        string EbtalWarnings { get; }
        bool IsClosed { get; }
        decimal MablaghTasviehSefaresh { get; }
        /// <summary>
        /// Get-only, so callers cannot swap the list, though they still receive a List instance.
        /// </summary>
        List<SanadTasvieh> AsnadTasviehSanad { get; }
        List<SanadTasvieh> AsnadTasviehSanadMarja { get; }
        DateTime? TarikhTahvil { get; set; }
        decimal DarsadJarimehTakhir { get; set; }
        decimal JarimehDirkard { get; set; }
        decimal MandehKol { get; set; }
        decimal SarJamArzi { get; set; }
        int ShomarehMiz { get; set; }
        string ShomarehMaliati { get; set; }
        string CodeZedeJal { get; set; }
        /// <summary>
        /// Declared as long, while the other document numbers on this interface are int.
        /// </summary>
        long SerialSanadForShomarehMaliati { get; set; }
        void KerayeHamlRadif(decimal hazinehkerayehHaml);
        Karmand Peyk { get; set; }
        decimal MablaghPishDaryaft { get; set; }
        bool? DarEntezarPardakht { get; set; }
        bool EditMode { get; set; }
        bool Biroonbar { get; set; }
        string TaxId { get; set; }
        string TaxReferenceNumber { get; set; }
        string TaxStatus { get; set; }
        bool TaxSendStatus { get; set; }
        string TaxErrorMessage { get; set; }
        string TaxCancelId { get; set; }
        string TaxCancelReferenceNumber { get; set; }
        string TaxCancelStatus { get; set; }
        bool TaxCancelSendStatus { get; set; }
        string TaxCancelErrorMessage { get; set; }
        VahedSenfi Shobeh { get; set; }
        bool IsEtebari { get; set; }
    }
}
