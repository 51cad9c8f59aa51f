/*
 * Models a Daryaft or Pardakht document whose Radifha rows each carry a NoeVajh and an amount.
 * CalculateProperties rolls the rows up into per-NoeVajh totals, then into
 * MablaghVagheeiDaryaftiPardakhti and Majmoo. Mablagh is read from the linked Factor or
 * SanadTasvieh. BeforeSave rebuilds the rows as concrete subtypes and links the document to a
 * SanadTasvieh for the Factor. It also spreads a shortfall over the tasvieh rows, or raises and
 * confirms an opposite Daryaft or Pardakht holding the surplus as one Naghdi row. After
 * confirmation, with automatic ledgering switched on, CreateSanadMali chooses a builder by
 * NoeSanad that turns rows into balanced debit/credit pairs for SanadMali.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using Mercury.Framework;
using System.Data;
using Commons.Foundation;
using Commons.Reactive;

namespace Forooshgah
{
  /// <summary>
  /// اسناد دریافت و پرداخت
  /// </summary>
  [EntityInfo(Name = "SanadDaryaftPardakht")]
  public class SanadDaryaftPardakht : SanadVojooh
  {
    #region Fields
    private decimal _Mablagh;
    private NoeVajh? _NoeVajhMojaz;
    private bool? _TasviehNakaml;
    private decimal _MablaghNaghd;
    private decimal _MablaghKart;
    private decimal _MablaghChek;
    private decimal _MablaghVariz;
    private decimal _MablaghBardasht;
    /// <summary>
    /// Holds Chek + Naghd + Variz + Kart as computed in CalculateProperties; TakhfifNaghdi and
    /// Bardasht are not part of it.
    /// </summary>
    private decimal _MablaghVagheeiDaryaftiPardakhti;
    private decimal _MablaghTakhfifNaghdi;
    /// <summary>
    /// Holds MablaghVagheeiDaryaftiPardakhti plus MablaghTakhfifNaghdi; BeforeSave compares it
    /// against Mablagh to choose the surplus or the shortfall path.
    /// </summary>
    private decimal _Majmoo;
    private NoeDaryaftPardakht _NoeDaryaftPardakht;
    /// <summary>
    /// Set in BeforeSave, then reduced by whatever CreateSanadTasvieh assigns to the Factor.
    /// </summary>
    private decimal _Mandeh;
    private SanadDaryaftPardakht _DaryaftPardakhtMortabet;
    private SanadKala _Factor;
    private SanadTasvieh _SanadTasvieh;
    /// <summary>
    /// Typed view over base.Radifha, built on first read of Radifha; once it is non-null the
    /// Radifha setter refuses to run.
    /// </summary>
    private EList<RadifSanadDaryaftPardakht> _Radifha;
    #endregion

    #region Properties
    /// <summary>
    /// Kept in step with the NoeDaryaftPardakht setter unless ForeignKeyInsertUpdate is set;
    /// OnPropertyChanged validates it for the Sayer document types.
    /// </summary>
    [EntityPropertyInfo(Name = "NoeDaryaftPardakhtID", IsForeignKeyProperty = true)]
    public virtual int? NoeDaryaftPardakhtID { get; set; }
    
    /// <summary>
    /// BeforeDelete matches on this column to find and delete the document that points back at this
    /// one.
    /// </summary>
    [EntityPropertyInfo(Name = "DaryaftPardakhtMortabetID", IsForeignKeyProperty = true)]
    public virtual int? DaryaftPardakhtMortabetID { get; set; }

    [NotMapped]
    public virtual int? FactorID { get; set; }

    [NotMapped]
    public virtual int? SanadTasviehID { get; set; }
    
    [NotMapped]
    public virtual SanadKala SanadKala { get; set; }

    /// <summary>
    /// Read only by the SharjSandoogh ledger builder, which adds no entries while it is true.
    /// </summary>
    [NotMapped]
    public virtual bool IsGenerated { get; set; }
    #endregion

    #region Methods
    /// <summary>
    /// Creates a SanadTasvieh dated DateTime.Now, with the given parties, that points back at this
    /// document. When a SanadKala is passed, the settled amount is taken off Mandeh and recorded as
    /// the single row against that invoice. Example: Mandeh 500 and mablaghTasviehInFactor 300
    /// leave Mandeh at 200 and one row of 300. With a null SanadKala the tasvieh has no rows and
    /// Mandeh is untouched.
    /// </summary>
    public virtual SanadTasvieh CreateSanadTasvieh(decimal mablaghTasviehInFactor, SanadKala sanadKala, TarafHesab tarafAval, TarafHesab tarafMoghabel)
    {
      SanadTasvieh sanadTasvieh = new SanadTasvieh() {Tarikh = DateTime.Now};
      // Runs the entity's creation hook before the parties and the back link are assigned below,
      // so those assignments are the final values.
      sanadTasvieh.AfterCreation();
      sanadTasvieh.TarafMoghabel = tarafMoghabel;
      sanadTasvieh.TarafAval = tarafAval;
      // A document that is not a Daryaft goes down the Pardakht cast; if it is neither, the cast
      // throws InvalidCastException.
      if (this is Daryaft)
        sanadTasvieh.SanadDaryaft = (Daryaft) this;
      else
        sanadTasvieh.SanadPardakht = (Pardakht) this;
      // Without an invoice nothing is settled, so Mandeh keeps the value BeforeSave gave it.
      if (sanadKala != null)
      {
        Mandeh = Mandeh - mablaghTasviehInFactor;
        var radifSanadTasvieh = new RadifSanadTasvieh {Factor = sanadKala, MablaghTasviehAinFactor = mablaghTasviehInFactor};
        sanadTasvieh.Radifha.Add(radifSanadTasvieh);
      }
      return sanadTasvieh;
    }

    /// <summary>
    /// Order matters here. Rows are normalised first. Then, if no tasvieh exists yet, Mandeh is set
    /// and one is created from Factor. Last, depending on NoeSanad and runtime type, a surplus
    /// produces an opposite document, or a shortfall is spread over the tasvieh rows.
    /// </summary>
    public override void BeforeSave()
    {
      base.BeforeSave();

      // Replacements are collected in a separate list and swapped in after the walk, so Radifha is
      // not changed while ForEach is going over it.
      var localRadifha = new EList<RadifSanadDaryaftPardakht>();
      Radifha.ForEach(delegate (RadifSanadDaryaftPardakht radif)
      {
        RadifSanadDaryaftPardakht newRadif = null;
        // For DaryaftiKartKhan and Chek the row's own attached subtype object is reused, keeping
        // its card-reader or check data. For Naghdi, ElamiehVarizYaBardasht and TakhfifNaghdi a
        // fresh instance of the matching subtype is created.
        switch (radif.NoeVajh)
        {
          case NoeVajh.DaryaftiKartKhan:
            newRadif = radif.DaryaftiKartKhan;
            break;
          case NoeVajh.ElamiehVarizYaBardasht:
            newRadif = new ElamiehVarizYaBardasht();
            break;
          case NoeVajh.Chek:
            newRadif = radif.DaryaftPardakhtChek;
            break;
          case NoeVajh.Naghdi:
            newRadif = new Naghdi();
            break;
          case NoeVajh.TakhfifNaghdi:
            newRadif = new TakhfifNaghdi();
            break;
        }
        // Copies the shared fields onto the replacement. For Chek and DaryaftiKartKhan the target
        // is the source's own attached object, so its check or card-reader fields are refreshed
        // from that same source.
        CopyRadifSanadDaryaftPardakhtInfo(radif, ref newRadif);
        localRadifha.Add(newRadif);
      });

      // Radifha is emptied in place and refilled rather than reassigned, because its setter throws
      // once the collection has been initialised.
      Radifha.Clear();
      localRadifha.ForEach(radif => Radifha.Add(radif));

      // Runs only on a document that has no tasvieh yet, so a later save does not reset Mandeh or
      // settle the invoice a second time.
      if (SanadTasvieh == null)
      {
        // A Pardakht raised to refund a surplus starts from a Mandeh of 0; every other document
        // starts from its full Majmoo.
        if ((this is Pardakht) && ((Pardakht) this).GeneratedBecauseOfEzafehVarizi)
          Mandeh = 0;
        else
          Mandeh = Majmoo;

        // Settles the smaller of Majmoo and the invoice's open Mandeh. Example: Majmoo 1,000 and
        // Factor.Mandeh 700 settle 700 and leave Mandeh at 300; Majmoo 400 settles 400 and leaves
        // 0. Without a Factor, SanadTasvieh stays null.
        SanadTasvieh = (Factor != null)
          ? CreateSanadTasvieh(Majmoo <= Factor.Mandeh ? Majmoo : Factor.Mandeh, Factor, TarafAval, TarafMoghabel)
          : null;
      }
      // Receipt path, selected by NoeSanad rather than by runtime type.
      if (NoeSanad == Forooshgah.NoeSanad.Daryaft)
      {
        // A receipt that was itself raised from a payment's surplus skips both branches, so it
        // never raises another refund.
        if (!((Daryaft) this).GeneratedBecauseOfEzafehPardakhti)
        {
          // The overpayment is refunded only when EzafehVariziPardakhtShavad is set (from the
          // settings, or by the user). Otherwise the extra amount stays on the receipt.
          if (Majmoo > Mablagh && ((Daryaft) this).EzafehVariziPardakhtShavad)
          {
            // The whole surplus leaves through the refund, so nothing remains open on this
            // receipt. Example: Mablagh 800 and Majmoo 1,000 give a Pardakht with one Naghdi row
            // of 200.
            Mandeh = 0;
            // The refund is dated with MercuryContext.CurrentDate, not DateTime.Now. It goes to
            // the same TarafMoghabel, with this receipt's Sandooghdar as first party.
            Pardakht pardakht = new Pardakht()
            {
              Tarikh = MercuryContext.CurrentDate,
              TarafMoghabel = TarafMoghabel,
              TarafAval = Sandooghdar,
              State = EntityState.Unchanged
            };
            pardakht.AfterCreation();
            RadifSanadDaryaftPardakht radif = new RadifSanadDaryaftPardakht()
            {
              NoeVajh = NoeVajh.Naghdi, Mablagh = Majmoo - Mablagh
            };
            pardakht.Radifha.Add(radif);
            // When the new Pardakht goes through BeforeSave, this flag starts its Mandeh at 0 and
            // keeps it out of its own surplus branch.
            pardakht.GeneratedBecauseOfEzafehVarizi = true;
            // Points the receipt's tasvieh at the refund so both documents are recorded on it.
            if (SanadTasvieh != null)
              SanadTasvieh.SanadPardakht = pardakht;
            // The refund is confirmed right away, inside this receipt's save.
            pardakht.Confirm();
          }
          else if (Majmoo < Mablagh)
          {
            // Shortfall: Majmoo is spread over the tasvieh rows in order, and each row is capped
            // at what is left. FactorForoosh and OdatKharid rows use up the remainder, while any
            // other Factor type adds its amount back. Example: Majmoo 300 with rows [other type
            // 100, FactorForoosh 500]: the first row stays 100 and the remainder becomes 400; the
            // second row is capped at 400 and the remainder becomes 0. Rows reached after the
            // remainder hits 0 keep their amounts in this branch.
            decimal baghimandeh = Majmoo;
            SanadTasvieh.Radifha.ForEach(delegate (RadifSanadTasvieh radifTasvieh)
            {
              if (baghimandeh != 0)
              {
                if (baghimandeh < radifTasvieh.MablaghTasviehAinFactor)
                  radifTasvieh.MablaghTasviehAinFactor = baghimandeh;
                if (radifTasvieh.Factor.Type == "FactorForoosh" || radifTasvieh.Factor.Type == "OdatKharid")
                  baghimandeh -= radifTasvieh.MablaghTasviehAinFactor;
                else
                  baghimandeh += radifTasvieh.MablaghTasviehAinFactor;
              }
            });
          }
        }
      }
      else if (GetType() == typeof (Pardakht))
      {
        // Entered only when the runtime type is exactly Pardakht, not a subclass. Payments raised
        // as refunds, and payments with a zero Mablagh, skip surplus handling.
        if (!((Pardakht) this).GeneratedBecauseOfEzafehVarizi && Mablagh > 0)
        {
          if (Majmoo > Mablagh)
          {
            // Mirror of the receipt case: the surplus comes back as a Naghdi receipt. Example:
            // Mablagh 800 and Majmoo 1,000 give a Daryaft with one row of 200.
            Daryaft daryaft = new Daryaft()
            {
              Tarikh = MercuryContext.CurrentDate,
              TarafMoghabel = TarafMoghabel,
              TarafAval = Sandooghdar,
              State = EntityState.Unchanged
            };
            daryaft.AfterCreation();
            // The receipt only returns the surplus: it neither offsets open invoices nor refunds in turn.
            daryaft.KasrAzTalabAutomatically = daryaft.EzafehVariziPardakhtShavad = false;
            RadifSanadDaryaftPardakht radif = new RadifSanadDaryaftPardakht()
            {
              NoeVajh = NoeVajh.Naghdi, Mablagh = Majmoo - Mablagh
            };
            daryaft.Radifha.Add(radif);
            // Stops the new Daryaft's own BeforeSave from entering its refund branch.
            daryaft.GeneratedBecauseOfEzafehPardakhti = true;
            // Points the tasvieh at the new receipt so both documents are recorded on it.
            if (SanadTasvieh != null)
              SanadTasvieh.SanadDaryaft = daryaft;
            daryaft.Confirm();
          }
        }
        // Shortfall walk for payments, with the signs reversed from the receipt path:
        // FactorForoosh and OdatKharid add their amount back, and other Factor types use up the
        // remainder. Example: Majmoo 300 with two other-type rows of 500 and 200: the first is
        // capped at 300 and the remainder becomes 0; the second is set to 0.
        if (Majmoo < Mablagh && (NoeSanad == Forooshgah.NoeSanad.Pardakht || NoeSanad == Forooshgah.NoeSanad.PardakhtAzTasvieh))
        {
          decimal baghimandeh = Majmoo;
          SanadTasvieh.Radifha.ForEach(delegate (RadifSanadTasvieh radifTasvieh)
          {
            if (baghimandeh != 0)
            {
              if (baghimandeh < radifTasvieh.MablaghTasviehAinFactor)
                radifTasvieh.MablaghTasviehAinFactor = baghimandeh;
              if (radifTasvieh.Factor.Type == "FactorForoosh" || radifTasvieh.Factor.Type == "OdatKharid")
                baghimandeh += radifTasvieh.MablaghTasviehAinFactor;
              else
                baghimandeh -= radifTasvieh.MablaghTasviehAinFactor;
            }
            else
            {
              // Rows reached after the amount runs out are zeroed so that the RemoveAll below
              // drops them.
              radifTasvieh.MablaghTasviehAinFactor = 0;
            }
          });
          // Drops every zero-amount tasvieh row, including rows that held 0 before the walk.
          SanadTasvieh.Radifha.RemoveAll(r => r.MablaghTasviehAinFactor == 0);
        }
      }
      else
      {
        // Reached only when NoeSanad is not Daryaft and the runtime type is not exactly Pardakht.
        // Only DaryaftAzTasvieh acts: it uses the receipt signs and zeroes exhausted rows, but
        // does not remove them.
        if (NoeSanad == Forooshgah.NoeSanad.DaryaftAzTasvieh)
        {
          decimal baghimandeh = Majmoo;
          SanadTasvieh.Radifha.ForEach(delegate (RadifSanadTasvieh radifTasvieh)
          {
            if (baghimandeh != 0)
            {
              if (baghimandeh < radifTasvieh.MablaghTasviehAinFactor)
                radifTasvieh.MablaghTasviehAinFactor = baghimandeh;
              if (radifTasvieh.Factor.Type == "FactorForoosh" || radifTasvieh.Factor.Type == "OdatKharid")
                baghimandeh -= radifTasvieh.MablaghTasviehAinFactor;
              else
                baghimandeh += radifTasvieh.MablaghTasviehAinFactor;
            }
            else
            {
              radifTasvieh.MablaghTasviehAinFactor = 0;
            }
          });
        }
      }
    }
   
    /// <summary>
    /// Copies the fields shared by every row type onto the target. For Chek and DaryaftiKartKhan it
    /// also carries the subtype details, field by field when the target already has the matching
    /// subtype, otherwise by sharing the source's attached object.
    /// </summary>
    private void CopyRadifSanadDaryaftPardakhtInfo(RadifSanadDaryaftPardakht sourceRadif, ref RadifSanadDaryaftPardakht targetRadif)
    {
      targetRadif.NoeVajh = sourceRadif.NoeVajh;
      targetRadif.RadifResidVajh = sourceRadif.RadifResidVajh;
      targetRadif.Mablagh = sourceRadif.Mablagh;
      targetRadif.TarikhDaryaftPardakht = sourceRadif.TarikhDaryaftPardakht;
      targetRadif.ShomarehHesabMa = sourceRadif.ShomarehHesabMa;
      targetRadif.TarafHesab = sourceRadif.TarafHesab;
      targetRadif.ShomarehMadrak = sourceRadif.ShomarehMadrak;
      // After the check fields are copied, the row's Mablagh, ShomarehMadrak and ShomarehHesabMa
      // are overwritten with the check's own values. The check therefore decides them, not the
      // generic fields copied above.
      if (sourceRadif.NoeVajh == NoeVajh.Chek)
      {
        if (targetRadif is DaryaftPardakhtChek)
        {
          ((DaryaftPardakhtChek) targetRadif).Chek.NoeChek = sourceRadif.DaryaftPardakhtChek.Chek.NoeChek;
          ((DaryaftPardakhtChek) targetRadif).Chek.Bank = sourceRadif.DaryaftPardakhtChek.Chek.Bank;
          ((DaryaftPardakhtChek) targetRadif).Chek.CodeShobeh = sourceRadif.DaryaftPardakhtChek.Chek.CodeShobeh;
          ((DaryaftPardakhtChek) targetRadif).Chek.NamShobeh = sourceRadif.DaryaftPardakhtChek.Chek.NamShobeh;
          ((DaryaftPardakhtChek) targetRadif).Chek.ShomarehHesabChek =
            sourceRadif.DaryaftPardakhtChek.Chek.ShomarehHesabChek;
          ((DaryaftPardakhtChek) targetRadif).Chek.SharhChek = sourceRadif.DaryaftPardakhtChek.Chek.SharhChek;
          ((DaryaftPardakhtChek) targetRadif).Chek.PoshtNomreh = sourceRadif.DaryaftPardakhtChek.Chek.PoshtNomreh;
          ((DaryaftPardakhtChek) targetRadif).Chek.AkharinVazeyatChek =
            sourceRadif.DaryaftPardakhtChek.Chek.AkharinVazeyatChek;
          ((DaryaftPardakhtChek) targetRadif).Chek.Mablagh = sourceRadif.DaryaftPardakhtChek.Chek.Mablagh;
          ((DaryaftPardakhtChek) targetRadif).Chek.MahalChek = sourceRadif.DaryaftPardakhtChek.Chek.MahalChek;
          ((DaryaftPardakhtChek) targetRadif).Mablagh = sourceRadif.DaryaftPardakhtChek.Chek.Mablagh;
          ((DaryaftPardakhtChek) targetRadif).ShomarehMadrak = sourceRadif.DaryaftPardakhtChek.Chek.ShomarehMadrak;
          ((DaryaftPardakhtChek) targetRadif).ShomarehHesabMa = sourceRadif.DaryaftPardakhtChek.Chek.ShomarehHesabChek;
        }
        else
          targetRadif.DaryaftPardakhtChek = sourceRadif.DaryaftPardakhtChek;
      }
      else if (sourceRadif.NoeVajh == NoeVajh.DaryaftiKartKhan)
      {
        // Only the four card-reader fields are copied; any other KartKhan data on the target is
        // left as it was.
        if (targetRadif is DaryaftiKartKhan)
        {
          ((DaryaftiKartKhan) targetRadif).KartKhan.ShomarehPort = sourceRadif.DaryaftiKartKhan.KartKhan.ShomarehPort;
          ((DaryaftiKartKhan) targetRadif).KartKhan.ShomarehTerminal =
            sourceRadif.DaryaftiKartKhan.KartKhan.ShomarehTerminal;
          ((DaryaftiKartKhan) targetRadif).KartKhan.HesabBanki = sourceRadif.DaryaftiKartKhan.KartKhan.HesabBanki;
          ((DaryaftiKartKhan) targetRadif).KartKhan.SerialDastgah =
            sourceRadif.DaryaftiKartKhan.KartKhan.SerialDastgah;
        }
        else
          targetRadif.DaryaftiKartKhan = sourceRadif.DaryaftiKartKhan;
      }
    }

    #region New Methods For Sanads
    /// <summary>
    /// NoeSanad values whose documents may hold Chek rows: the eight Daryaft/Pardakht variants plus
    /// HesabBeHesab and BankBeSandoogh.
    /// </summary>
    public virtual bool ChekAvailable
    {
      get
      {
        if (NoeSanad == Forooshgah.NoeSanad.Daryaft ||
            NoeSanad == Forooshgah.NoeSanad.DaryaftAzMoshtari ||
            NoeSanad == Forooshgah.NoeSanad.DaryaftAzTaminKonandeh ||
            NoeSanad == Forooshgah.NoeSanad.DaryaftAzSayer ||
            NoeSanad == Forooshgah.NoeSanad.Pardakht ||
            NoeSanad == Forooshgah.NoeSanad.PardakhtBeMoshtari ||
            NoeSanad == Forooshgah.NoeSanad.PardakhtBeTaminKonandeh ||
            NoeSanad == Forooshgah.NoeSanad.PardakhtBeSayer ||
            NoeSanad == Forooshgah.NoeSanad.HesabBeHesab ||
            NoeSanad == Forooshgah.NoeSanad.BankBeSandoogh)
          return true;
        return false;
      }
    }

    /// <summary>
    /// Naghdi is allowed on the eight Daryaft/Pardakht variants plus SandooghBeSandooghMarkazi and
    /// SharjSandoogh, but not on HesabBeHesab or BankBeSandoogh.
    /// </summary>
    public virtual bool NaghdiAvailable
    {
      get
      {
        if (NoeSanad == Forooshgah.NoeSanad.Daryaft ||
            NoeSanad == Forooshgah.NoeSanad.DaryaftAzMoshtari ||
            NoeSanad == Forooshgah.NoeSanad.DaryaftAzTaminKonandeh ||
            NoeSanad == Forooshgah.NoeSanad.DaryaftAzSayer ||
            NoeSanad == Forooshgah.NoeSanad.Pardakht ||
            NoeSanad == Forooshgah.NoeSanad.PardakhtBeMoshtari ||
            NoeSanad == Forooshgah.NoeSanad.PardakhtBeTaminKonandeh ||
            NoeSanad == Forooshgah.NoeSanad.PardakhtBeSayer ||
            NoeSanad == Forooshgah.NoeSanad.SandooghBeSandooghMarkazi ||
            NoeSanad == Forooshgah.NoeSanad.SharjSandoogh)
          return true;
        return false;
      }
    }

    /// <summary>
    /// DaryaftiKartKhan rows are limited to Daryaft and DaryaftAzMoshtari, the same two NoeSanad
    /// values whose ledger builder has a KartKhan case.
    /// </summary>
    public virtual bool KartKhanAvailable
    {
      get
      {
        if (NoeSanad == Forooshgah.NoeSanad.Daryaft || 
            NoeSanad == Forooshgah.NoeSanad.DaryaftAzMoshtari)
          return true;
        return false;
      }
    }
    
    /// <summary>
    /// ElamiehVarizYaBardasht is allowed on all Daryaft variants, on Pardakht,
    /// PardakhtBeTaminKonandeh and PardakhtBeSayer, and on HesabBeHesab and SandooghBeBank;
    /// PardakhtBeMoshtari is left out.
    /// </summary>
    public virtual bool ElamiehVarizYaBardashtAvailable
    {
      get
      {
        if (NoeSanad == Forooshgah.NoeSanad.Daryaft ||
            NoeSanad == Forooshgah.NoeSanad.DaryaftAzMoshtari ||
            NoeSanad == Forooshgah.NoeSanad.DaryaftAzTaminKonandeh ||
            NoeSanad == Forooshgah.NoeSanad.DaryaftAzSayer ||
            NoeSanad == Forooshgah.NoeSanad.Pardakht ||
            NoeSanad == Forooshgah.NoeSanad.PardakhtBeTaminKonandeh ||
            NoeSanad == Forooshgah.NoeSanad.HesabBeHesab ||
            NoeSanad == Forooshgah.NoeSanad.SandooghBeBank ||
            NoeSanad == Forooshgah.NoeSanad.PardakhtBeSayer)
          return true;
        return false;
      }
    }
    
    /// <summary>
    /// True for NoeSanad Pardakht, or for any document whose runtime type is exactly Pardakht,
    /// whatever its NoeSanad.
    /// </summary>
    public virtual bool ChekNazdSandooghAvailable
    {
      get
      {
        if (NoeSanad == Forooshgah.NoeSanad.Pardakht || GetType() == typeof (Pardakht))
          return true;
        return false;
      }
    }

    /// <summary>
    /// TakhfifNaghdi is limited to the eight document types that face a Moshtari, TaminKonandeh or
    /// Sayer.
    /// </summary>
    public virtual bool TakhfifNaghdiAvailable
    {
      get
      {
        if (NoeSanad == Forooshgah.NoeSanad.Daryaft ||
            NoeSanad == Forooshgah.NoeSanad.DaryaftAzMoshtari ||
            NoeSanad == Forooshgah.NoeSanad.DaryaftAzTaminKonandeh ||
            NoeSanad == Forooshgah.NoeSanad.DaryaftAzSayer ||
            NoeSanad == Forooshgah.NoeSanad.Pardakht ||
            NoeSanad == Forooshgah.NoeSanad.PardakhtBeMoshtari ||
            NoeSanad == Forooshgah.NoeSanad.PardakhtBeTaminKonandeh ||
            NoeSanad == Forooshgah.NoeSanad.PardakhtBeSayer)
          return true;
        return false;
      }
    }
    #endregion

    /// <summary>
    /// The getter takes the first source present: the Factor's open Mandeh, then the absolute value
    /// of the tasvieh's MablaghDastoorDaryaftPardakht, then 0. Example: no Factor and a tasvieh
    /// value of −1,200 give 1,200. BeforeSave compares this value with Majmoo.
    /// </summary>
    [ManyToOneProperty("FactorForoosh", "Mandeh")]
    [EntityPropertyInfo(Name = "Mandeh")]
    [NotMapped]
    public virtual decimal Mablagh
    {
      get
      {
        if (Factor != null)
          return Factor.Mandeh;
        else if (SanadTasvieh != null)
          return Math.Abs(SanadTasvieh.MablaghDastoorDaryaftPardakht);
        return 0;
      }
      set
      {
        var oldValue = _Mablagh;
        _Mablagh = value;
        // Raising "Mablagh" makes CalculateProperties recompute both
        // MablaghVagheeiDaryaftiPardakhti and Majmoo.
        OnPropertyChanged("Mablagh", oldValue, value);
      }
    }
    
    /// <summary>
    /// After the base delete logic, looks for a SanadDaryaftPardakht whose
    /// DaryaftPardakhtMortabetID equals this ID and deletes the first one found; any further
    /// matches are left alone.
    /// </summary>
    public override void BeforeDelete()
    {
      base.BeforeDelete();
      var appliedSanadDaryaftPardakht =
        ForooshgahContext.SanadDaryaftPardakht.FirstOrDefault(sanad => sanad.DaryaftPardakhtMortabetID == ID);
      if (appliedSanadDaryaftPardakht != null)
        appliedSanadDaryaftPardakht.Delete();
    }

    /// <summary>
    /// Ledger entries are made only when SanadMaliAutomatic is exactly true, so a null setting
    /// counts as off, and only when MercuryContext.Persistence is set.
    /// </summary>
    public override void AfterConfirm()
    {
      base.AfterConfirm();
      if (ForooshgahContext.OmoomiSettings.SanadMaliAutomatic == true)
      {
        if (MercuryContext.Persistence)
          CreateSanadMali();
      }
    }

    /// <summary>
    /// HesabMoein rows are loaded once and handed to the chosen builder, which picks accounts by ID
    /// with SingleOrDefault. A missing ID gives a null Moein; a duplicate ID throws. Daryaft shares
    /// the DaryaftAzMoshtari rules and Pardakht shares the PardakhtBeTaminKonandeh rules. NoeSanad
    /// values without a case, such as the two tasvieh types, produce no ledger entries.
    /// </summary>
    protected virtual void CreateSanadMali()
    {
      var hesabMoeins = ForooshgahContext.HesabMoein.ToList();
      switch (NoeSanad)
      {
        case Forooshgah.NoeSanad.Daryaft:
        case Forooshgah.NoeSanad.DaryaftAzMoshtari:
          CreatingSanadMaliForDaryaftAzMoshtari(hesabMoeins);
            break;
        case Forooshgah.NoeSanad.DaryaftAzTaminKonandeh:
          CreatingSanadMaliForDaryaftAzTaminKonandeh(hesabMoeins);
            break;
        case Forooshgah.NoeSanad.DaryaftAzSayer:
            CreatingSanadMaliForDaryaftAzSayer(hesabMoeins);
            break;
        case Forooshgah.NoeSanad.Pardakht:
        case Forooshgah.NoeSanad.PardakhtBeTaminKonandeh:
            CreatingSanadMaliForPardakhtBeTaminKonandeh(hesabMoeins);
            break;
        case Forooshgah.NoeSanad.PardakhtBeMoshtari:
            CreatingSanadMaliForPardakhtBeMoshtari(hesabMoeins);
            break;
        case Forooshgah.NoeSanad.PardakhtBeSayer:
            CreatingSanadMaliForPardakhtBeSayer(hesabMoeins);
            break;
        case Forooshgah.NoeSanad.HesabBeHesab:
            CreatingSanadMaliForHesabBeHesab(hesabMoeins);
            break;
        case Forooshgah.NoeSanad.BankBeSandoogh:
            CreatingSanadMaliForBankBeSandoogh(hesabMoeins);
            break;
        case Forooshgah.NoeSanad.SandooghBeBank:
            CreatingSanadMaliForSandooghBeBank(hesabMoeins);
            break;
        case Forooshgah.NoeSanad.SandooghBeSandooghMarkazi:
            CreatingSanadMaliForSandooghBeSandooghMarkazi(hesabMoeins);
            break;
        case Forooshgah.NoeSanad.SharjSandoogh:
            CreatingSanadMaliForSharjSandoogh(hesabMoeins);
            break;
      }
    }

    /// <summary>
    /// Each Naghdi row becomes a debit and a credit of equal amount, both on HesabMoein ID 2: the
    /// debit centred on TarafMoghabel, the credit on TarafAval. While IsGenerated is set no entries
    /// are added, yet CreateSpecificSanadMali is still called with the empty list.
    /// </summary>
    private void CreatingSanadMaliForSharjSandoogh(List<HesabMoein> hesabMoeins)
    {
      EList<DaryaftPardakhtForSanadMali> daryaftPardakhtHa = new EList<DaryaftPardakhtForSanadMali>();
      Radifha.ForEach(delegate(RadifSanadDaryaftPardakht radif)
      {
        if (!IsGenerated)
        {
          if (radif.NoeVajh != null)
            switch ((NoeVajh)radif.NoeVajh)
            {
              case NoeVajh.Naghdi:
                DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali1 = new DaryaftPardakhtForSanadMali();
                daryaftPardakhtForSanadMali1.IsBedehkar = true;
                daryaftPardakhtForSanadMali1.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 2);
                daryaftPardakhtForSanadMali1.Markaz = TarafMoghabel;
                daryaftPardakhtForSanadMali1.Mablagh = radif.Mablagh;
                daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali1);

                DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali2 = new DaryaftPardakhtForSanadMali();
                daryaftPardakhtForSanadMali2.IsBedehkar = false;
                daryaftPardakhtForSanadMali2.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 2);
                daryaftPardakhtForSanadMali2.Markaz = TarafAval;
                daryaftPardakhtForSanadMali2.Mablagh = radif.Mablagh;
                daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali2);
                break;
            }
        }
      });
      SanadMali sanadMali = new SanadMali();
      sanadMali.CreateSpecificSanadMali(daryaftPardakhtHa, hesabMoeins);
    }
    
    /// <summary>
    /// Same pairing as SharjSandoogh, on HesabMoein ID 2 with Naghdi rows only, but with no
    /// IsGenerated check.
    /// </summary>
    private void CreatingSanadMaliForSandooghBeSandooghMarkazi(List<HesabMoein> hesabMoeins)
    {
      EList<DaryaftPardakhtForSanadMali> daryaftPardakhtHa = new EList<DaryaftPardakhtForSanadMali>();
      Radifha.ForEach(delegate(RadifSanadDaryaftPardakht radif)
      {
        if (radif.NoeVajh != null)
          switch ((NoeVajh)radif.NoeVajh)
          {
            case NoeVajh.Naghdi:
              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali1 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali1.IsBedehkar = true;
              daryaftPardakhtForSanadMali1.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 2);
              daryaftPardakhtForSanadMali1.Markaz = TarafMoghabel;
              daryaftPardakhtForSanadMali1.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali1);

              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali2 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali2.IsBedehkar = false;
              daryaftPardakhtForSanadMali2.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 2);
              daryaftPardakhtForSanadMali2.Markaz = TarafAval;
              daryaftPardakhtForSanadMali2.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali2);
              break;
          }
      });
      SanadMali sanadMali = new SanadMali();
      sanadMali.CreateSpecificSanadMali(daryaftPardakhtHa, hesabMoeins);
    }
    
    /// <summary>
    /// Naghdi rows only, both sides on HesabMoein ID 1: debit centred on TarafMoghabel, credit on
    /// TarafAval. Rows of any other NoeVajh add nothing.
    /// </summary>
    private void CreatingSanadMaliForSandooghBeBank(List<HesabMoein> hesabMoeins)
    {
      EList<DaryaftPardakhtForSanadMali> daryaftPardakhtHa = new EList<DaryaftPardakhtForSanadMali>();
      Radifha.ForEach(delegate(RadifSanadDaryaftPardakht radif)
      {
        if (radif.NoeVajh != null)
          switch ((NoeVajh)radif.NoeVajh)
          {
            case NoeVajh.Naghdi:
              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali1 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali1.IsBedehkar = true;
              daryaftPardakhtForSanadMali1.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 1); //بانک
              daryaftPardakhtForSanadMali1.Markaz = TarafMoghabel;
              daryaftPardakhtForSanadMali1.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali1);

              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali2 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali2.IsBedehkar = false;
              daryaftPardakhtForSanadMali2.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 1);
              daryaftPardakhtForSanadMali2.Markaz = TarafAval;
              daryaftPardakhtForSanadMali2.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali2);
              break;
          }
      });
      SanadMali sanadMali = new SanadMali();
      sanadMali.CreateSpecificSanadMali(daryaftPardakhtHa, hesabMoeins);
    }
    
    /// <summary>
    /// Only Chek rows produce entries. The debit goes to HesabMoein ID 2 centred on the logged-in
    /// Sandooghdar, and the credit to ID 1 centred on TarafAval.
    /// </summary>
    private void CreatingSanadMaliForBankBeSandoogh(List<HesabMoein> hesabMoeins)
    {
      EList<DaryaftPardakhtForSanadMali> daryaftPardakhtHa = new EList<DaryaftPardakhtForSanadMali>();
      Radifha.ForEach(delegate(RadifSanadDaryaftPardakht radif)
      {
        if (radif.NoeVajh != null)
          switch ((NoeVajh)radif.NoeVajh)
          {
            case NoeVajh.Chek:
              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali1 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali1.IsBedehkar = true;
              daryaftPardakhtForSanadMali1.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 2); //صندوق
              daryaftPardakhtForSanadMali1.Markaz = ForooshgahContext.LoggedInSandooghdar;
              daryaftPardakhtForSanadMali1.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali1);

              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali2 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali2.IsBedehkar = false;
              daryaftPardakhtForSanadMali2.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 1); // بانک
              daryaftPardakhtForSanadMali2.Markaz = TarafAval;
              daryaftPardakhtForSanadMali2.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali2);
              break;
          }
      });
      SanadMali sanadMali = new SanadMali();
      sanadMali.CreateSpecificSanadMali(daryaftPardakhtHa, hesabMoeins);
    }
    
    /// <summary>
    /// Both sides on HesabMoein ID 1, with the centres flipped by row type. Chek debits TarafAval
    /// and credits TarafMoghabel; ElamiehVarizYaBardasht debits TarafMoghabel and credits
    /// TarafAval.
    /// </summary>
    private void CreatingSanadMaliForHesabBeHesab(List<HesabMoein> hesabMoeins)
    {
      EList<DaryaftPardakhtForSanadMali> daryaftPardakhtHa = new EList<DaryaftPardakhtForSanadMali>();
      Radifha.ForEach(delegate(RadifSanadDaryaftPardakht radif)
      {
        if (radif.NoeVajh != null)
          switch ((NoeVajh)radif.NoeVajh)
          {
            case NoeVajh.Chek:
              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali1 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali1.IsBedehkar = true;
              daryaftPardakhtForSanadMali1.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 1); // بانک 
              daryaftPardakhtForSanadMali1.Markaz = TarafAval;
              daryaftPardakhtForSanadMali1.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali1);

              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali2 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali2.IsBedehkar = false;
              daryaftPardakhtForSanadMali2.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 1); // بانک
              daryaftPardakhtForSanadMali2.Markaz = TarafMoghabel;
              daryaftPardakhtForSanadMali2.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali2);
              break;

            case NoeVajh.ElamiehVarizYaBardasht:
              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali3 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali3.IsBedehkar = true;
              daryaftPardakhtForSanadMali3.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 1); // بانک
              daryaftPardakhtForSanadMali3.Markaz = TarafMoghabel;
              daryaftPardakhtForSanadMali3.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali3);

              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali4 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali4.IsBedehkar = false;
              daryaftPardakhtForSanadMali4.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 1);// بانک 
              daryaftPardakhtForSanadMali4.Markaz = TarafAval;
              daryaftPardakhtForSanadMali4.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali4);
              break;
          }
      });
      SanadMali sanadMali = new SanadMali();
      sanadMali.CreateSpecificSanadMali(daryaftPardakhtHa, hesabMoeins);
    }
    
    /// <summary>
    /// Naghdi and Chek rows both debit HesabMoein ID 8 centred on TarafMoghabel. Naghdi credits ID
    /// 2 at the logged-in Sandooghdar; Chek credits ID 1 centred on the row's ShomarehHesabMa.
    /// Other NoeVajh add nothing.
    /// </summary>
    private void CreatingSanadMaliForPardakhtBeSayer(List<HesabMoein> hesabMoeins)
    {
      EList<DaryaftPardakhtForSanadMali> daryaftPardakhtHa = new EList<DaryaftPardakhtForSanadMali>();
      Radifha.ForEach(delegate(RadifSanadDaryaftPardakht radif)
      {
        if (radif.NoeVajh != null)
          switch ((NoeVajh)radif.NoeVajh)
          {
            case NoeVajh.Naghdi:
              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali1 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali1.IsBedehkar = true;
              daryaftPardakhtForSanadMali1.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 8);// حسابهاي پرداختني کوتاه مدت
              daryaftPardakhtForSanadMali1.Markaz = TarafMoghabel;
              daryaftPardakhtForSanadMali1.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali1);

              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali2 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali2.IsBedehkar = false;
              daryaftPardakhtForSanadMali2.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 2);// صندوق
              daryaftPardakhtForSanadMali2.Markaz = ForooshgahContext.LoggedInSandooghdar;
              daryaftPardakhtForSanadMali2.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali2);
              break;

            case NoeVajh.Chek:

              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali3 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali3.IsBedehkar = true;
              daryaftPardakhtForSanadMali3.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 8);// حسابهاي پرداختني کوتاه مدت
              daryaftPardakhtForSanadMali3.Markaz = TarafMoghabel;
              daryaftPardakhtForSanadMali3.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali3);

              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali4 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali4.IsBedehkar = false;
              daryaftPardakhtForSanadMali4.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 1); //بانک
              daryaftPardakhtForSanadMali4.Markaz = radif.ShomarehHesabMa;
              daryaftPardakhtForSanadMali4.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali4);
              break;
          }
      });
      SanadMali sanadMali = new SanadMali();
      sanadMali.CreateSpecificSanadMali(daryaftPardakhtHa, hesabMoeins);
    }
    
    /// <summary>
    /// Every handled row debits HesabMoein ID 10 centred on TarafMoghabel. Naghdi and TakhfifNaghdi
    /// credit ID 2 at the logged-in Sandooghdar. Chek credits ID 1 centred on the check's
    /// ShomarehHesabChek rather than the row's ShomarehHesabMa.
    /// </summary>
    private void CreatingSanadMaliForPardakhtBeMoshtari(List<HesabMoein> hesabMoeins)
    {
      EList<DaryaftPardakhtForSanadMali> daryaftPardakhtHa = new EList<DaryaftPardakhtForSanadMali>();
      Radifha.ForEach(delegate(RadifSanadDaryaftPardakht radif)
      {
        if (radif.NoeVajh != null)
          switch ((NoeVajh)radif.NoeVajh)
          {
            case NoeVajh.Naghdi:
              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali1 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali1.IsBedehkar = true;
              daryaftPardakhtForSanadMali1.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 10);// حسابهاي پرداختني موقت
              daryaftPardakhtForSanadMali1.Markaz = TarafMoghabel;
              daryaftPardakhtForSanadMali1.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali1);

              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali2 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali2.IsBedehkar = false;
              daryaftPardakhtForSanadMali2.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 2);// صندوق
              daryaftPardakhtForSanadMali2.Markaz = ForooshgahContext.LoggedInSandooghdar;
              daryaftPardakhtForSanadMali2.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali2);
              break;

            case NoeVajh.Chek:
              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali3 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali3.IsBedehkar = true;
              daryaftPardakhtForSanadMali3.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 10);// حسابهاي پرداختني موقت
              daryaftPardakhtForSanadMali3.Markaz = TarafMoghabel;
              daryaftPardakhtForSanadMali3.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali3);

              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali4 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali4.IsBedehkar = false;
              daryaftPardakhtForSanadMali4.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 1);// بانک
              daryaftPardakhtForSanadMali4.Markaz = radif.DaryaftPardakhtChek.Chek.ShomarehHesabChek;
              daryaftPardakhtForSanadMali4.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali4);
              break;

            case NoeVajh.TakhfifNaghdi:

              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali5 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali5.IsBedehkar = true;
              daryaftPardakhtForSanadMali5.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 10);// حسابهاي پرداختني موقت
              daryaftPardakhtForSanadMali5.Markaz = TarafMoghabel;
              daryaftPardakhtForSanadMali5.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali5);

              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali6 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali6.IsBedehkar = false;
              daryaftPardakhtForSanadMali6.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 2);// صندوق
              daryaftPardakhtForSanadMali6.Markaz = ForooshgahContext.LoggedInSandooghdar;
              daryaftPardakhtForSanadMali6.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali6);
              break;
          }
      });

      SanadMali sanadMali = new SanadMali();
      sanadMali.CreateSpecificSanadMali(daryaftPardakhtHa, hesabMoeins);
    }
    
    /// <summary>
    /// Every handled row debits HesabMoein ID 10 centred on TarafMoghabel; the credit side depends
    /// on the row type and, for Chek, on the check's state.
    /// </summary>
    private void CreatingSanadMaliForPardakhtBeTaminKonandeh(List<HesabMoein> hesabMoeins)
    {
      EList<DaryaftPardakhtForSanadMali> daryaftPardakhtHa = new EList<DaryaftPardakhtForSanadMali>();
      Radifha.ForEach(delegate(RadifSanadDaryaftPardakht radif)
      {
        if (radif.NoeVajh != null)
          switch ((NoeVajh) radif.NoeVajh)
          {
            case NoeVajh.Naghdi:
              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali1 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali1.IsBedehkar = true;
              daryaftPardakhtForSanadMali1.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 10); // حسابهاي پرداختني موقت
              daryaftPardakhtForSanadMali1.Markaz = TarafMoghabel;
              daryaftPardakhtForSanadMali1.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali1);

              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali2 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali2.IsBedehkar = false;
              daryaftPardakhtForSanadMali2.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 2); // صندوق
              daryaftPardakhtForSanadMali2.Markaz = ForooshgahContext.LoggedInSandooghdar;
              daryaftPardakhtForSanadMali2.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali2);
              break;

            case NoeVajh.Chek:
              // A check counts as a received one still held at the till only when IsDaryafti is
              // exactly true and AkharinVazeyatChek is NazdSandoogh. Such a check is credited to
              // HesabMoein ID 4 on TarafMoghabel; any other check is credited to ID 1 on its
              // ShomarehHesabChek.
              if (radif.DaryaftPardakhtChek.Chek.IsDaryafti == true &&
                  radif.DaryaftPardakhtChek.Chek.AkharinVazeyatChek == VazeyatChek.NazdSandoogh)
              {
                // حسابهاي پرداختني موقت
                DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali3 = new DaryaftPardakhtForSanadMali();
                daryaftPardakhtForSanadMali3.IsBedehkar = true;
                daryaftPardakhtForSanadMali3.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 10);
                daryaftPardakhtForSanadMali3.Markaz = TarafMoghabel;
                daryaftPardakhtForSanadMali3.Mablagh = radif.Mablagh;
                daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali3);

                DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali4 = new DaryaftPardakhtForSanadMali();
                daryaftPardakhtForSanadMali4.IsBedehkar = false;
                daryaftPardakhtForSanadMali4.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 4); // حسابهاي دريافتني موقت
                daryaftPardakhtForSanadMali4.Markaz = TarafMoghabel;
                daryaftPardakhtForSanadMali4.Mablagh = radif.Mablagh;
                daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali4);
              }
              else
              {
                //حسابهاي پرداختني موقت
                DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali3 = new DaryaftPardakhtForSanadMali();
                daryaftPardakhtForSanadMali3.IsBedehkar = true;
                daryaftPardakhtForSanadMali3.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 10);
                daryaftPardakhtForSanadMali3.Markaz = TarafMoghabel;
                daryaftPardakhtForSanadMali3.Mablagh = radif.Mablagh;
                daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali3);

                DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali4 = new DaryaftPardakhtForSanadMali();
                daryaftPardakhtForSanadMali4.IsBedehkar = false;
                daryaftPardakhtForSanadMali4.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 1);// بانک
                daryaftPardakhtForSanadMali4.Markaz = radif.DaryaftPardakhtChek.Chek.ShomarehHesabChek;
                daryaftPardakhtForSanadMali4.Mablagh = radif.Mablagh;
                daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali4);
              }
              break;

            // The bank side is centred on the row's ShomarehHesabMa, as filled from the check or
            // entered on the row.
            case NoeVajh.ElamiehVarizYaBardasht:
              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali5 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali5.IsBedehkar = true;
              daryaftPardakhtForSanadMali5.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 10);//حسابهاي پرداختني موقت
              daryaftPardakhtForSanadMali5.Markaz = TarafMoghabel;
              daryaftPardakhtForSanadMali5.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali5);

              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali6 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali6.IsBedehkar = false;
              daryaftPardakhtForSanadMali6.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 1);//بانک
              daryaftPardakhtForSanadMali6.Markaz = radif.ShomarehHesabMa;
              daryaftPardakhtForSanadMali6.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali6);
              break;

            // The credit goes to HesabMoein ID 13 with a null Markaz; it is the only entry in
            // these builders without a centre.
            case NoeVajh.TakhfifNaghdi:
              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali7 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali7.IsBedehkar = true;
              daryaftPardakhtForSanadMali7.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 10); // حسابهاي پرداختني موقت
              daryaftPardakhtForSanadMali7.Markaz = TarafMoghabel;
              daryaftPardakhtForSanadMali7.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali7);

              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali8 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali8.IsBedehkar = false;
              daryaftPardakhtForSanadMali8.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 13);// حسابهاي هزينه تنزلات پرداخت
              daryaftPardakhtForSanadMali8.Markaz = null;
              daryaftPardakhtForSanadMali8.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali8);
              break;
          }
      });
      SanadMali sanadMali = new SanadMali();
      sanadMali.CreateSpecificSanadMali(daryaftPardakhtHa, hesabMoeins);
    }
    
    /// <summary>
    /// Every handled row credits HesabMoein ID 7 centred on TarafMoghabel; only the debit side
    /// changes. Naghdi and TakhfifNaghdi debit ID 2 at the logged-in Sandooghdar, DaryaftiKartKhan
    /// debits ID 3 at the card reader's HesabBanki, Chek debits ID 4 at TarafMoghabel, and
    /// ElamiehVarizYaBardasht debits ID 1 at ShomarehHesabMa. Example: a Naghdi row of 500 and a
    /// Chek row of 300 give four entries: debit 2/500, credit 7/500, debit 4/300, credit 7/300.
    /// </summary>
    private void CreatingSanadMaliForDaryaftAzMoshtari(List<HesabMoein> hesabMoeins)
    {
      EList<DaryaftPardakhtForSanadMali> daryaftPardakhtHa = new EList<DaryaftPardakhtForSanadMali>();
      Radifha.ForEach(delegate (RadifSanadDaryaftPardakht radif)
      {
        if (radif.NoeVajh != null)
          switch ((NoeVajh)radif.NoeVajh)
          {
            case NoeVajh.Naghdi:
              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali1 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali1.IsBedehkar = true;
              daryaftPardakhtForSanadMali1.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 2);// صندوق
              daryaftPardakhtForSanadMali1.Markaz = ForooshgahContext.LoggedInSandooghdar;
              daryaftPardakhtForSanadMali1.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali1);

              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali2 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali2.IsBedehkar = false;
              daryaftPardakhtForSanadMali2.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 7);// دريافتني هاي موقت
              daryaftPardakhtForSanadMali2.Markaz = TarafMoghabel;
              daryaftPardakhtForSanadMali2.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali2);
              break;

            case NoeVajh.DaryaftiKartKhan:
              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali3 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali3.IsBedehkar = true;
              daryaftPardakhtForSanadMali3.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 3);// بانک عامل
              // Reads through the row's DaryaftiKartKhan object, which BeforeSave reused and
              // refreshed from the row itself.
              daryaftPardakhtForSanadMali3.Markaz = radif.DaryaftiKartKhan.KartKhan.HesabBanki;
              daryaftPardakhtForSanadMali3.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali3);

              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali4 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali4.IsBedehkar = false;
              daryaftPardakhtForSanadMali4.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 7);// دريافتني هاي موقت
              daryaftPardakhtForSanadMali4.Markaz = TarafMoghabel;
              daryaftPardakhtForSanadMali4.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali4);
              break;

            case NoeVajh.Chek:
              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali5 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali5.IsBedehkar = true;
              daryaftPardakhtForSanadMali5.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 4);// حسابهاي دريافتني موقت
              daryaftPardakhtForSanadMali5.Markaz = TarafMoghabel;
              daryaftPardakhtForSanadMali5.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali5);

              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali6 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali6.IsBedehkar = false;
              daryaftPardakhtForSanadMali6.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 7);// دريافتني هاي موقت
              daryaftPardakhtForSanadMali6.Markaz = TarafMoghabel;
              daryaftPardakhtForSanadMali6.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali6);
              break;

            case NoeVajh.ElamiehVarizYaBardasht:
              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali7 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali7.IsBedehkar = true;
              daryaftPardakhtForSanadMali7.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 1);// بانک
              daryaftPardakhtForSanadMali7.Markaz = radif.ShomarehHesabMa;
              daryaftPardakhtForSanadMali7.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali7);

              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali8 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali8.IsBedehkar = false;
              daryaftPardakhtForSanadMali8.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 7);// دريافتني هاي موقت
              daryaftPardakhtForSanadMali8.Markaz = TarafMoghabel;
              daryaftPardakhtForSanadMali8.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali8);
              break;
            case NoeVajh.TakhfifNaghdi:

              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali9 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali9.IsBedehkar = true;
              daryaftPardakhtForSanadMali9.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 2);//صندوق
              daryaftPardakhtForSanadMali9.Markaz = ForooshgahContext.LoggedInSandooghdar;
              daryaftPardakhtForSanadMali9.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali9);

              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali10 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali10.IsBedehkar = false;
              daryaftPardakhtForSanadMali10.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 7);//دريافتني هاي موقت
              daryaftPardakhtForSanadMali10.Markaz = TarafMoghabel;
              daryaftPardakhtForSanadMali10.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali10);
              break;

          }
      });
      SanadMali sanadMali = new SanadMali();
      sanadMali.CreateSpecificSanadMali(daryaftPardakhtHa, hesabMoeins);
      
    }

    /// <summary>
    /// Same accounts as DaryaftAzMoshtari, except that Naghdi and TakhfifNaghdi debit ID 2 centred
    /// on TarafMoghabel instead of the logged-in Sandooghdar. There is no DaryaftiKartKhan case, so
    /// card rows add nothing.
    /// </summary>
    private void CreatingSanadMaliForDaryaftAzTaminKonandeh(List<HesabMoein> hesabMoeins)
    {
      EList<DaryaftPardakhtForSanadMali> daryaftPardakhtHa = new EList<DaryaftPardakhtForSanadMali>();
      Radifha.ForEach(delegate(RadifSanadDaryaftPardakht radif)
      {
        if (radif.NoeVajh != null)
          switch ((NoeVajh) radif.NoeVajh)
          {
            case NoeVajh.Naghdi:
              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali1 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali1.IsBedehkar = true;
              daryaftPardakhtForSanadMali1.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 2);// صندوق
              daryaftPardakhtForSanadMali1.Markaz = TarafMoghabel;
              daryaftPardakhtForSanadMali1.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali1);

              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali2 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali2.IsBedehkar = false;
              daryaftPardakhtForSanadMali2.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 7);// دريافتني هاي موقت
              daryaftPardakhtForSanadMali2.Markaz = TarafMoghabel;
              daryaftPardakhtForSanadMali2.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali2);
              break;

            case NoeVajh.Chek:

              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali3 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali3.IsBedehkar = true;
              daryaftPardakhtForSanadMali3.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 4);// حسابهاي دريافتني موقت
              daryaftPardakhtForSanadMali3.Markaz = TarafMoghabel;
              daryaftPardakhtForSanadMali3.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali3);

              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali4 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali4.IsBedehkar = false;
              daryaftPardakhtForSanadMali4.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 7);// دريافتني هاي موقت
              daryaftPardakhtForSanadMali4.Markaz = TarafMoghabel;
              daryaftPardakhtForSanadMali4.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali4);
              break;

            case NoeVajh.ElamiehVarizYaBardasht:
              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali5 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali5.IsBedehkar = true;
              daryaftPardakhtForSanadMali5.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 1); //بانک
              daryaftPardakhtForSanadMali5.Markaz = radif.ShomarehHesabMa;
              daryaftPardakhtForSanadMali5.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali5);

              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali6 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali6.IsBedehkar = false;
              daryaftPardakhtForSanadMali6.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 7);//دريافتني هاي موقت
              daryaftPardakhtForSanadMali6.Markaz = TarafMoghabel;
              daryaftPardakhtForSanadMali6.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali6);
              break;

            case NoeVajh.TakhfifNaghdi:
              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali7 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali7.IsBedehkar = true;
              daryaftPardakhtForSanadMali7.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 2);// صندوق
              daryaftPardakhtForSanadMali7.Markaz = TarafMoghabel;
              daryaftPardakhtForSanadMali7.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali7);

              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali8 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali8.IsBedehkar = false;
              daryaftPardakhtForSanadMali8.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 7);// دريافتني هاي موقت
              daryaftPardakhtForSanadMali8.Markaz = TarafMoghabel;
              daryaftPardakhtForSanadMali8.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali8);
              break;
          }
      });
      SanadMali sanadMali = new SanadMali();
      sanadMali.CreateSpecificSanadMali(daryaftPardakhtHa, hesabMoeins);
      
    }
    
    /// <summary>
    /// Every handled row credits HesabMoein ID 11 centred on TarafMoghabel. Naghdi debits ID 2 at
    /// the logged-in Sandooghdar, Chek debits ID 4, and ElamiehVarizYaBardasht debits ID 1, both
    /// centred on TarafMoghabel. TakhfifNaghdi and card rows add nothing.
    /// </summary>
    private void CreatingSanadMaliForDaryaftAzSayer(List<HesabMoein> hesabMoeins)
    {
      EList<DaryaftPardakhtForSanadMali> daryaftPardakhtHa = new EList<DaryaftPardakhtForSanadMali>();
      Radifha.ForEach(delegate (RadifSanadDaryaftPardakht radif)
      {
        if (radif.NoeVajh != null)
          switch ((NoeVajh)radif.NoeVajh)
          {
            case NoeVajh.Naghdi:
              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali1 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali1.IsBedehkar = true;
              daryaftPardakhtForSanadMali1.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 2);//صندوق
              daryaftPardakhtForSanadMali1.Markaz = ForooshgahContext.LoggedInSandooghdar;
              daryaftPardakhtForSanadMali1.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali1);

              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali2 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali2.IsBedehkar = false;
              daryaftPardakhtForSanadMali2.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 11);// حسابهاي دريافتني کوتاه مدت
              daryaftPardakhtForSanadMali2.Markaz = TarafMoghabel;
              daryaftPardakhtForSanadMali2.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali2);
              break;

            case NoeVajh.Chek:

              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali3 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali3.IsBedehkar = true;
              daryaftPardakhtForSanadMali3.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 4);// حسابهاي دريافتني موقت
              daryaftPardakhtForSanadMali3.Markaz = TarafMoghabel;
              daryaftPardakhtForSanadMali3.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali3);

              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali4 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali4.IsBedehkar = false;
              daryaftPardakhtForSanadMali4.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 11);// حسابهاي دريافتني کوتاه مدت
              daryaftPardakhtForSanadMali4.Markaz = TarafMoghabel;
              daryaftPardakhtForSanadMali4.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali4);
              break;

            case NoeVajh.ElamiehVarizYaBardasht:

              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali5 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali5.IsBedehkar = true;
              daryaftPardakhtForSanadMali5.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 1); // بانک
              daryaftPardakhtForSanadMali5.Markaz = TarafMoghabel;
              daryaftPardakhtForSanadMali5.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali5);

              DaryaftPardakhtForSanadMali daryaftPardakhtForSanadMali6 = new DaryaftPardakhtForSanadMali();
              daryaftPardakhtForSanadMali6.IsBedehkar = false;
              daryaftPardakhtForSanadMali6.Moein = hesabMoeins.SingleOrDefault(m => m.ID == 11);// حسابهاي دريافتني کوتاه مدت
              daryaftPardakhtForSanadMali6.Markaz = TarafMoghabel;
              daryaftPardakhtForSanadMali6.Mablagh = radif.Mablagh;
              daryaftPardakhtHa.Add(daryaftPardakhtForSanadMali6);
              break;
          }
      });
      SanadMali sanadMali = new SanadMali();
      sanadMali.CreateSpecificSanadMali(daryaftPardakhtHa, hesabMoeins);
    }

    /// <summary>
    /// Deletion is refused for a closed document, for the four NoeSanad values that BeforeSave
    /// links to a tasvieh or invoice, and for any document holding a check row. Check rows are
    /// found by comparing the runtime type name with "DaryaftPardakhtChek", so a subtype under
    /// another name does not count.
    /// </summary>
    public virtual bool DeleteAvailable()
    {
      if (IsClosed)
        return false;
      if (NoeSanad == Forooshgah.NoeSanad.Daryaft ||
          NoeSanad == Forooshgah.NoeSanad.Pardakht ||
          NoeSanad == Forooshgah.NoeSanad.PardakhtAzTasvieh ||
          NoeSanad == Forooshgah.NoeSanad.DaryaftAzTasvieh)
        return false;
      if (Radifha.Count(radif => radif.GetType().Name == "DaryaftPardakhtChek") != 0)
        return false;
      return true;
    }

    /// <summary>
    /// Sums every row whatever its NoeVajh, including rows with a null NoeVajh; an empty Radifha
    /// gives 0.
    /// </summary>
    protected virtual void CalculateMajmoo()
    {
      Majmoo = Radifha.Sum(r => r.Mablagh);
    }

    /// <summary>
    /// Rows with a null NoeVajh fail the lifted comparison, so only explicit Chek rows are summed;
    /// with no match the sum is 0.
    /// </summary>
    protected virtual void CalculateMablaghChek()
    {
      MablaghChek =
        Radifha.Where(r => r.NoeVajh == NoeVajh.Chek).Sum(r => r.Mablagh);
    }

    /// <summary>
    /// Same filtered sum for Naghdi rows; CalculateProperties calls this and the other per-type
    /// sums when Radifha changes.
    /// </summary>
    protected virtual void CalculateMablaghNaghd()
    {
      MablaghNaghd =
        Radifha.Where(r => r.NoeVajh == NoeVajh.Naghdi).Sum(r => r.Mablagh);
    }

    /// <summary>
    /// Only ElamiehVarizYaBardasht rows count; nothing here fills MablaghBardasht separately.
    /// </summary>
    protected virtual void CalculateMablaghVariz()
    {
      MablaghVariz =
        Radifha.Where(r => r.NoeVajh == NoeVajh.ElamiehVarizYaBardasht).Sum(r => r.Mablagh);
    }

    /// <summary>
    /// Sums DaryaftiKartKhan rows; this feeds MablaghVagheeiDaryaftiPardakhti.
    /// </summary>
    protected virtual void CalculateMablaghKart()
    {
      MablaghKart = Radifha.Where(r => r.NoeVajh == NoeVajh.DaryaftiKartKhan).Sum(r => r.Mablagh);
    }

    /// <summary>
    /// Sums TakhfifNaghdi rows; this goes into Majmoo but not into MablaghVagheeiDaryaftiPardakhti.
    /// </summary>
    protected virtual void CalculateMablaghTakhfifNaghdi()
    {
      MablaghTakhfifNaghdi =
        Radifha.Where(r => r.NoeVajh == NoeVajh.TakhfifNaghdi).Sum(r => r.Mablagh);
    }
    #endregion

    #region WhatToShow
    /// <summary>
    /// Like the other plain properties below, the setter keeps the previous value so the change
    /// notification carries both the old and the new value.
    /// </summary>
    [EntityPropertyInfo(Name = "NoeVajhMojaz")]
    public virtual NoeVajh? NoeVajhMojaz
    {
        get { return _NoeVajhMojaz; }
        set
        {
            var oldValue = _NoeVajhMojaz;
            _NoeVajhMojaz = value;
            OnPropertyChanged("NoeVajhMojaz", oldValue, value);
        }
    }

    [EntityPropertyInfo(Name = "TasviehNakaml")]
    public virtual bool? TasviehNakaml
    {
        get { return _TasviehNakaml; }
        set
        {
            var oldValue = _TasviehNakaml;
            _TasviehNakaml = value;
            OnPropertyChanged("TasviehNakaml", oldValue, value);
        }
    }

    /// <summary>
    /// Changes to this property and to MablaghKart, MablaghChek and MablaghVariz are the names that
    /// make CalculateProperties recompute MablaghVagheeiDaryaftiPardakhti.
    /// </summary>
    [EntityPropertyInfo(Name = "MablaghNaghd")]
    public virtual decimal MablaghNaghd
    {
        get { return _MablaghNaghd; }
        set
        {
            var oldValue = _MablaghNaghd;
            _MablaghNaghd = value;
            OnPropertyChanged("MablaghNaghd", oldValue, value);
        }
    }

    [EntityPropertyInfo(Name = "MablaghKart")]
    public virtual decimal MablaghKart
    {
        get { return _MablaghKart; }
        set
        {
            var oldValue = _MablaghKart;
            _MablaghKart = value;
            OnPropertyChanged("MablaghKart", oldValue, value);
        }
    }

    [EntityPropertyInfo(Name = "MablaghChek")]
    public virtual decimal MablaghChek
    {
        get { return _MablaghChek; }
        set
        {
            var oldValue = _MablaghChek;
            _MablaghChek = value;
            OnPropertyChanged("MablaghChek", oldValue, value);
        }
    }

    [EntityPropertyInfo(Name = "MablaghVariz")]
    public virtual decimal MablaghVariz
    {
        get { return _MablaghVariz; }
        set
        {
            var oldValue = _MablaghVariz;
            _MablaghVariz = value;
            OnPropertyChanged("MablaghVariz", oldValue, value);
        }
    }

    [EntityPropertyInfo(Name = "MablaghBardasht")]
    public virtual decimal MablaghBardasht
    {
        get { return _MablaghBardasht; }
        set
        {
            var oldValue = _MablaghBardasht;
            _MablaghBardasht = value;
            OnPropertyChanged("MablaghBardasht", oldValue, value);
        }
    }

    [EntityPropertyInfo(Name = "MablaghVagheeiDaryaftiPardakhti")]
    public virtual decimal MablaghVagheeiDaryaftiPardakhti
    {
        get { return _MablaghVagheeiDaryaftiPardakhti; }
        set
        {
            var oldValue = _MablaghVagheeiDaryaftiPardakhti;
            _MablaghVagheeiDaryaftiPardakhti = value;
            OnPropertyChanged("MablaghVagheeiDaryaftiPardakhti", oldValue, value);
        }
    }

    [EntityPropertyInfo(Name = "MablaghTakhfifNaghdi")]
    public virtual decimal MablaghTakhfifNaghdi
    {
        get { return _MablaghTakhfifNaghdi; }
        set
        {
            var oldValue = _MablaghTakhfifNaghdi;
            _MablaghTakhfifNaghdi = value;
            OnPropertyChanged("MablaghTakhfifNaghdi", oldValue, value);
        }
    }

    /// <summary>
    /// The setter stores the value first and then validates it, so Validate_Decimal sees the new
    /// Majmoo before the change is announced.
    /// </summary>
    [EntityPropertyInfo(Name = "Majmoo")]
    [Required]
    public virtual decimal Majmoo
    {
        get { return _Majmoo; }
        set
        {
            var oldValue = _Majmoo;
            _Majmoo = value;
            Validate_Decimal("Majmoo", Majmoo);
            OnPropertyChanged("Majmoo", oldValue, value);
        }
    }

    /// <summary>
    /// Unless ForeignKeyInsertUpdate is set, assigning the object also rewrites
    /// NoeDaryaftPardakhtID, with null clearing it, so the key and the reference stay in step.
    /// </summary>
    [EntityPropertyInfo(Name = "NoeDaryaftPardakht", ManyToOneColumns = "NoeDaryaftPardakhtID")]
    public virtual NoeDaryaftPardakht NoeDaryaftPardakht
    {
        get { return _NoeDaryaftPardakht; }
        set
        {
            var oldValue = _NoeDaryaftPardakht;
            _NoeDaryaftPardakht = value;
            if (!ForeignKeyInsertUpdate)
            {
                if (_NoeDaryaftPardakht != null)
                    NoeDaryaftPardakhtID = _NoeDaryaftPardakht.ID;
                else
                    NoeDaryaftPardakhtID = null;
            }
            OnPropertyChanged("NoeDaryaftPardakht", oldValue, value);
        }
    }

    /// <summary>
    /// Plain stored value; the business changes to it happen in BeforeSave and CreateSanadTasvieh.
    /// </summary>
    [EntityPropertyInfo(Name = "Mandeh")]
    public virtual decimal Mandeh
    {
        get { return _Mandeh; }
        set
        {
            var oldValue = _Mandeh;
            _Mandeh = value;
            OnPropertyChanged("Mandeh", oldValue, value);
        }
    }

    /// <summary>
    /// Same key syncing as NoeDaryaftPardakht; the ID is what BeforeDelete searches on.
    /// </summary>
    [EntityPropertyInfo(Name = "DaryaftPardakhtMortabet", ManyToOneColumns = "DaryaftPardakhtMortabetID")]
    public virtual SanadDaryaftPardakht DaryaftPardakhtMortabet
    {
      get { return _DaryaftPardakhtMortabet; }
      set
      {
        var oldValue = _DaryaftPardakhtMortabet;
        _DaryaftPardakhtMortabet = value;
        if (!ForeignKeyInsertUpdate)
        {
          if (_DaryaftPardakhtMortabet != null)
            DaryaftPardakhtMortabetID = _DaryaftPardakhtMortabet.ID;
          else
            DaryaftPardakhtMortabetID = null;
        }
        OnPropertyChanged("DaryaftPardakhtMortabet", oldValue, value);
      }
    }
    /// <summary>
    /// Not persisted. When set, it drives the Mablagh getter and the tasvieh that BeforeSave
    /// creates.
    /// </summary>
    [NotMapped]
    public virtual SanadKala Factor
    {
        get { return _Factor; }
        set
        {
            var oldValue = _Factor;
            _Factor = value;
            OnPropertyChanged("Factor", oldValue, value);
        }
    }
    
    /// <summary>
    /// Not persisted. BeforeSave creates it only while it is null, and the shortfall walks read its
    /// rows.
    /// </summary>
    [NotMapped]
    public virtual SanadTasvieh SanadTasvieh
    {
        get { return _SanadTasvieh; }
        set
        {
            var oldValue = _SanadTasvieh;
            _SanadTasvieh = value;
            OnPropertyChanged("SanadTasvieh", oldValue, value);
        }
    }

    /// <summary>
    /// The getter builds the typed list from base.Radifha on first access. The setter can run only
    /// while that has not happened, so reading Radifha first makes any later assignment throw
    /// ApplicationException.
    /// </summary>
    public virtual EList<RadifSanadDaryaftPardakht> Radifha
    {
        get
        {
            if (_Radifha == null)
                _Radifha = base.Radifha.Cast<RadifSanadDaryaftPardakht>(true);
            return _Radifha;
        }
        set
        {
            if (_Radifha != null)
                throw new ApplicationException("This property isn't updatable after initialization");

            _Radifha = value;
            // Keeps the base collection in step with the typed one. The "Radifha" notification
            // that follows makes CalculateProperties rebuild the per-NoeVajh totals.
            base.Radifha = _Radifha.OfType<RadifSanadVojooh>(false);
            OnCollectionChanged("Radifha", Radifha);
        }
    }

    /// <summary>
    /// These flags, through MablaghAvailable, are true only for a non-null or non-zero value.
    /// </summary>
    public virtual bool NoeVajhMojazAvailable
    {
        get { return NoeVajhMojaz != null; }
    }

    public virtual bool TasviehNakamlAvailable
    {
        get { return TasviehNakaml != null; }
    }

    public virtual bool MablaghNaghdAvailable
    {
        get { return MablaghNaghd != 0; }
    }

    public virtual bool MablaghKartAvailable
    {
        get { return MablaghKart != 0; }
    }

    public virtual bool MablaghChekAvailable
    {
        get { return MablaghChek != 0; }
    }

    public virtual bool MablaghVarizAvailable
    {
        get { return MablaghVariz != 0; }
    }

    public virtual bool MablaghBardashtAvailable
    {
        get { return MablaghBardasht != 0; }
    }

    public virtual bool MablaghVagheeiDaryaftiPardakhtiAvailable
    {
        get { return MablaghVagheeiDaryaftiPardakhti != 0; }
    }

    public virtual bool MablaghTakhfifNaghdiAvailable
    {
        get { return MablaghTakhfifNaghdi != 0; }
    }

    public virtual bool MajmooAvailable
    {
        get { return Majmoo != 0; }
    }

    public virtual bool NoeDaryaftPardakhtAvailable
    {
        get
        {
            if (NoeDaryaftPardakht == null)
                return false;
            return true;
        }
    }

    public virtual bool MandehAvailable
    {
        get { return Mandeh != 0; }
    }

    public virtual bool DaryaftPardakhtMortabetAvailable
    {
        get
        {
            if (DaryaftPardakhtMortabet == null)
                return false;
            return true;
        }
    }

    public virtual bool FactorAvailable
    {
        get
        {
            if (Factor == null)
                return false;
            return true;
        }
    }
    
    public virtual bool SanadTasviehAvailable
    {
        get
        {
            if (SanadTasvieh == null)
                return false;
            return true;
        }
    }

    /// <summary>
    /// Mablagh is computed, so this follows Factor.Mandeh or the tasvieh amount rather than any
    /// stored value.
    /// </summary>
    public virtual bool MablaghAvailable
    {
        get { return Mablagh != 0; }
    }
    #endregion

    #region Custom Constructor
    public SanadDaryaftPardakht()
    {

    }
    #endregion
    
    #region Overrides
    /// <summary>
    /// Majmoo is checked before the base validation runs.
    /// </summary>
    public override void Validate()
    {
      Validate_Decimal("Majmoo", Majmoo);
      base.Validate();
    }

    /// <summary>
    /// Recomputes the derived totals in layers. A change to any of the four paid amounts, or to
    /// Mablagh, sets MablaghVagheeiDaryaftiPardakhti. A change to that total, to TakhfifNaghdi, or
    /// to Mablagh sets Majmoo. A "Radifha" change reruns the five per-type sums, whose setters
    /// raise their own names in turn. Example: Chek 300, Naghd 200, Variz 0 and Kart 0 give 500;
    /// with TakhfifNaghdi 50, Majmoo becomes 550.
    /// </summary>
    protected override void CalculateProperties(string changedPropertyName)
    {
      base.CalculateProperties(changedPropertyName);
      if (changedPropertyName == "MablaghNaghd" ||
          changedPropertyName == "MablaghKart" ||
          changedPropertyName == "MablaghChek" ||
          changedPropertyName == "MablaghVariz" ||
          changedPropertyName == "Mablagh")
      {
        MablaghVagheeiDaryaftiPardakhti = MablaghChek + MablaghNaghd + MablaghVariz + MablaghKart;
      }
      if (changedPropertyName == "MablaghVagheeiDaryaftiPardakhti" ||
          changedPropertyName == "MablaghTakhfifNaghdi" ||
          changedPropertyName == "Mablagh")
      {
        Majmoo = MablaghVagheeiDaryaftiPardakhti + MablaghTakhfifNaghdi;
      }
      if (changedPropertyName == "Radifha")
        CalculateMablaghNaghd();
      if (changedPropertyName == "Radifha")
        CalculateMablaghKart();
      if (changedPropertyName == "Radifha")
        CalculateMablaghChek();
      if (changedPropertyName == "Radifha")
        CalculateMablaghVariz();
      if (changedPropertyName == "Radifha")
        CalculateMablaghTakhfifNaghdi();
    }

    /// <summary>
    /// For DaryaftAzSayer and PardakhtBeSayer, every property change also checks that
    /// NoeDaryaftPardakhtID holds a valid integer.
    /// </summary>
    public override void OnPropertyChanged(string name)
    {
      base.OnPropertyChanged(name);
      if (NoeSanad == Forooshgah.NoeSanad.DaryaftAzSayer || NoeSanad == Forooshgah.NoeSanad.PardakhtBeSayer)
        Validate_Integer("NoeDaryaftPardakht", NoeDaryaftPardakhtID);
    }
    #endregion
  }
}
