/*
 * Defines the persisted Kala entity. Each mapped setter stores the value and raises
 * OnPropertyChanged with the old and new value; the setters of Onvan, Vahed, VahedAnbar,
 * ZaribTabdilVahed and GheymatForoosh also call their Validate_ helper. Reference setters keep the
 * matching ...ID property in step unless ForeignKeyInsertUpdate is set. The MojoodiAnbarHa wrapper
 * exposes the persisted stock rows and links rows added to it back to this item.
 * CalculateProperties derives GheymatKharidBeVahedJoz from Gheymat and ZaribTabdilVahed.
 * CustomValidate queries ForooshgahContext to keep Code, ShomarehHafezehTarazo, Barcode and Onvan
 * unique among stored Kala rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using Mercury.Framework.DBO;
using Mercury.Framework.Json;
using Mercury.Framework;
using Commons.Database;
using Commons.Foundation;
using Commons.General.Models;
using Commons.Workflow;
using Commons.Reactive;
using Newtonsoft.Json;
using System.Drawing;

namespace Forooshgah
{
	[EntityInfo(Name = "Kala", System = "LayerC")]

	public partial class Kala :EntityObject
	{
		
		#region PartialTitle
		
		/// <summary>
		/// Returns Onvan, or a fixed placeholder label while Onvan is still null, so a new,
		/// untitled item still has display text.
		/// </summary>
		public override string PartialTitle
		{
			get { if(Onvan != null) return Onvan; return "کالای جدید"; }
		}
		

		#endregion PartialTitle

		#region Basic
		
		/// <summary>
		/// Database-generated identity key. CustomValidate treats an ID of 0 as an unsaved item and
		/// then compares against every stored row instead of excluding its own.
		/// </summary>
		int _ID;
		[EntityPropertyInfo(Name = "ID", Identifier = true)]
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		[Required]
		public override int ID
		{
			get { return _ID; }
			set { object Old_ID = _ID; _ID = value; OnPropertyChanged("ID", Old_ID, value);}	
		}
		
		/// <summary>
		/// A Code of 0 counts as no code: CodeAvailable is false and CustomValidate skips the
		/// duplicate-code check.
		/// </summary>
		long _Code;
		[EntityPropertyInfo(Name = "Code")]
		public virtual long Code
		{
			get { return _Code; }
			set { object Old_Code = _Code; _Code = value; OnPropertyChanged("Code", Old_Code, value);}	
		}
		
		string _Onvan;
		/// <summary>
		/// The setter validates the new value and raises the change before copying the title to the
		/// sister entity, and it copies only when SisterEntity is set.
		/// </summary>
		[EntityPropertyInfo(Name = "Onvan", IsTitleProperty = true)]
		[Required]
		public virtual string Onvan
		{
			get { return _Onvan; }
			set { object Old_Onvan = _Onvan; _Onvan = value; Validate_String("Onvan", Onvan);OnPropertyChanged("Onvan", Old_Onvan, value);if(SisterEntity != null) KalaSisterEntity.Onvan = value;}	
		}
		
		string _CodeTakhasosi;
		[EntityPropertyInfo(Name = "CodeTakhasosi")]
		public virtual string CodeTakhasosi
		{
			get { return _CodeTakhasosi; }
			set { object Old_CodeTakhasosi = _CodeTakhasosi; _CodeTakhasosi = value; OnPropertyChanged("CodeTakhasosi", Old_CodeTakhasosi, value);}	
		}
		
		/// <summary>
		/// Setting Gorooh also writes GoroohID, or clears it for null, unless
		/// ForeignKeyInsertUpdate is true; in that case only the reference changes.
		/// </summary>
		GoroohKala _Gorooh;
		[EntityPropertyInfo(Name = "Gorooh", ManyToOneColumns = "GoroohID")]
		public virtual GoroohKala Gorooh
		{
			get { return _Gorooh; }
			set{ object Old_Gorooh = _Gorooh; _Gorooh = value; if (!ForeignKeyInsertUpdate) { if(_Gorooh != null) GoroohID = _Gorooh.ID; else GoroohID = null;} OnPropertyChanged("Gorooh", Old_Gorooh, value);}	
		}
		
		Malzoomat? _Malzoomat;
		[EntityPropertyInfo(Name = "Malzoomat")]
		public virtual Malzoomat? Malzoomat
		{
			get { return _Malzoomat; }
			set { object Old_Malzoomat = _Malzoomat; _Malzoomat = value; OnPropertyChanged("Malzoomat", Old_Malzoomat, value);}	
		}
		
		string _TozihatKala;
		[EntityPropertyInfo(Name = "TozihatKala")]
		public virtual string TozihatKala
		{
			get { return _TozihatKala; }
			set { object Old_TozihatKala = _TozihatKala; _TozihatKala = value; OnPropertyChanged("TozihatKala", Old_TozihatKala, value);}	
		}
		
		VahedKala _Vahed;
		/// <summary>
		/// Required and validated on every set. CalculateProperties recomputes the per-unit
		/// purchase price when a Vahed change is reported with a non-null Vahed.
		/// </summary>
		[EntityPropertyInfo(Name = "Vahed", ManyToOneColumns = "VahedID")]
		[Required]
		public virtual VahedKala Vahed
		{
			get { return _Vahed; }
			set{ object Old_Vahed = _Vahed; _Vahed = value; if (!ForeignKeyInsertUpdate) { if(_Vahed != null) VahedID = _Vahed.ID; else VahedID = null;} Validate_Entity("Vahed", Vahed); OnPropertyChanged("Vahed", Old_Vahed, value);}	
		}
		
		VahedKala _VahedAnbar;
		/// <summary>
		/// When the OnPropertyChanged(string) override receives a VahedAnbar change and Vahed is
		/// still null, it copies VahedAnbar into Vahed. Setting null here also clears VahedAnbarID
		/// unless ForeignKeyInsertUpdate is set.
		/// </summary>
		[EntityPropertyInfo(Name = "VahedAnbar", ManyToOneColumns = "VahedAnbarID")]
		[Required]
		public virtual VahedKala VahedAnbar
		{
			get { return _VahedAnbar; }
			set{ object Old_VahedAnbar = _VahedAnbar; _VahedAnbar = value; if (!ForeignKeyInsertUpdate) { if(_VahedAnbar != null) VahedAnbarID = _VahedAnbar.ID; else VahedAnbarID = null;} Validate_Entity("VahedAnbar", VahedAnbar); OnPropertyChanged("VahedAnbar", Old_VahedAnbar, value);}	
		}
		
		/// <summary>
		/// Starts at 1 so that a new item divides Gheymat by one. It is the divisor in
		/// CalculateProperties, where a value of 0 skips the recomputation.
		/// </summary>
		int _ZaribTabdilVahed = 1;
		[EntityPropertyInfo(Name = "ZaribTabdilVahed")]
		[Required]
		[System.ComponentModel.DefaultValue(1)]
		public virtual int ZaribTabdilVahed
		{
			get { return _ZaribTabdilVahed; }
			set { object Old_ZaribTabdilVahed = _ZaribTabdilVahed; _ZaribTabdilVahed = value; Validate_Integer("ZaribTabdilVahed", ZaribTabdilVahed);OnPropertyChanged("ZaribTabdilVahed", Old_ZaribTabdilVahed, value);}	
		}
		
		string _Barcode;
		[EntityPropertyInfo(Name = "Barcode")]
		public virtual string Barcode
		{
			get { return _Barcode; }
			set { object Old_Barcode = _Barcode; _Barcode = value; OnPropertyChanged("Barcode", Old_Barcode, value);}	
		}
		
		string _IranCode;
		[EntityPropertyInfo(Name = "IranCode")]
		public virtual string IranCode
		{
			get { return _IranCode; }
			set { object Old_IranCode = _IranCode; _IranCode = value; OnPropertyChanged("IranCode", Old_IranCode, value);}	
		}
		
		string _Tozihat;
		[EntityPropertyInfo(Name = "Tozihat")]
		public virtual string Tozihat
		{
			get { return _Tozihat; }
			set { object Old_Tozihat = _Tozihat; _Tozihat = value; OnPropertyChanged("Tozihat", Old_Tozihat, value);}	
		}
		
		decimal _GheymatForoosh;
		/// <summary>
		/// Required; the setter runs Validate_Decimal on each assignment, not only at save time.
		/// </summary>
		[EntityPropertyInfo(Name = "GheymatForoosh")]
		[Required]
		public virtual decimal GheymatForoosh
		{
			get { return _GheymatForoosh; }
			set { object Old_GheymatForoosh = _GheymatForoosh; _GheymatForoosh = value; Validate_Decimal("GheymatForoosh", GheymatForoosh);OnPropertyChanged("GheymatForoosh", Old_GheymatForoosh, value);}	
		}
		
		decimal _GheymatMianginKharid;
		[EntityPropertyInfo(Name = "GheymatMianginKharid")]
		public virtual decimal GheymatMianginKharid
		{
			get { return _GheymatMianginKharid; }
			set { object Old_GheymatMianginKharid = _GheymatMianginKharid; _GheymatMianginKharid = value; OnPropertyChanged("GheymatMianginKharid", Old_GheymatMianginKharid, value);}	
		}
		
		decimal _AkharinGheymatKharid;
		[EntityPropertyInfo(Name = "AkharinGheymatKharid")]
		public virtual decimal AkharinGheymatKharid
		{
			get { return _AkharinGheymatKharid; }
			set { object Old_AkharinGheymatKharid = _AkharinGheymatKharid; _AkharinGheymatKharid = value; OnPropertyChanged("AkharinGheymatKharid", Old_AkharinGheymatKharid, value);}	
		}
		
		/// <summary>
		/// The dividend for GheymatKharidBeVahedJoz: a reported Gheymat change recomputes it in
		/// CalculateProperties.
		/// </summary>
		decimal _Gheymat;
		[EntityPropertyInfo(Name = "Gheymat")]
		public virtual decimal Gheymat
		{
			get { return _Gheymat; }
			set { object Old_Gheymat = _Gheymat; _Gheymat = value; OnPropertyChanged("Gheymat", Old_Gheymat, value);}	
		}
		
		/// <summary>
		/// Mapped and publicly settable, yet CalculateProperties overwrites it whenever Gheymat,
		/// ZaribTabdilVahed or a non-null Vahed is reported as changed and the factor is nonzero.
		/// </summary>
		decimal _GheymatKharidBeVahedJoz;
		[EntityPropertyInfo(Name = "GheymatKharidBeVahedJoz")]
		public virtual decimal GheymatKharidBeVahedJoz
		{
			get { return _GheymatKharidBeVahedJoz; }
			set { object Old_GheymatKharidBeVahedJoz = _GheymatKharidBeVahedJoz; _GheymatKharidBeVahedJoz = value; OnPropertyChanged("GheymatKharidBeVahedJoz", Old_GheymatKharidBeVahedJoz, value);}	
		}
		
		decimal _AkharinGheymatKharidArzi;
		[EntityPropertyInfo(Name = "AkharinGheymatKharidArzi")]
		public virtual decimal AkharinGheymatKharidArzi
		{
			get { return _AkharinGheymatKharidArzi; }
			set { object Old_AkharinGheymatKharidArzi = _AkharinGheymatKharidArzi; _AkharinGheymatKharidArzi = value; OnPropertyChanged("AkharinGheymatKharidArzi", Old_AkharinGheymatKharidArzi, value);}	
		}
		
		Arz _AkharinArz;
		/// <summary>
		/// Like the other reference setters, this one writes AkharinArzID from the assigned
		/// object's ID, or null, unless ForeignKeyInsertUpdate is set.
		/// </summary>
		[EntityPropertyInfo(Name = "AkharinArz", ManyToOneColumns = "AkharinArzID")]
		public virtual Arz AkharinArz
		{
			get { return _AkharinArz; }
			set{ object Old_AkharinArz = _AkharinArz; _AkharinArz = value; if (!ForeignKeyInsertUpdate) { if(_AkharinArz != null) AkharinArzID = _AkharinArz.ID; else AkharinArzID = null;} OnPropertyChanged("AkharinArz", Old_AkharinArz, value);}	
		}
		
		decimal _GheymatOmdeh;
		[EntityPropertyInfo(Name = "GheymatOmdeh")]
		public virtual decimal GheymatOmdeh
		{
			get { return _GheymatOmdeh; }
			set { object Old_GheymatOmdeh = _GheymatOmdeh; _GheymatOmdeh = value; OnPropertyChanged("GheymatOmdeh", Old_GheymatOmdeh, value);}	
		}
		
		decimal _GheymatHamkar;
		[EntityPropertyInfo(Name = "GheymatHamkar")]
		public virtual decimal GheymatHamkar
		{
			get { return _GheymatHamkar; }
			set { object Old_GheymatHamkar = _GheymatHamkar; _GheymatHamkar = value; OnPropertyChanged("GheymatHamkar", Old_GheymatHamkar, value);}	
		}
		
		decimal _Gheymat4;
		[EntityPropertyInfo(Name = "Gheymat4")]
		public virtual decimal Gheymat4
		{
			get { return _Gheymat4; }
			set { object Old_Gheymat4 = _Gheymat4; _Gheymat4 = value; OnPropertyChanged("Gheymat4", Old_Gheymat4, value);}	
		}
		
		/// <summary>
		/// Nullable with a default of true, so a new item reports MashmoolMaliatAvailable as true
		/// until the value is set to null.
		/// </summary>
		bool? _MashmoolMaliat = true;
		[EntityPropertyInfo(Name = "MashmoolMaliat")]
		[DefaultValue(true)]
		public virtual bool? MashmoolMaliat
		{
			get { return _MashmoolMaliat; }
			set { object Old_MashmoolMaliat = _MashmoolMaliat; _MashmoolMaliat = value; OnPropertyChanged("MashmoolMaliat", Old_MashmoolMaliat, value);}	
		}
		
		bool? _MashmoolAvarez = true;
		[EntityPropertyInfo(Name = "MashmoolAvarez")]
		[DefaultValue(true)]
		public virtual bool? MashmoolAvarez
		{
			get { return _MashmoolAvarez; }
			set { object Old_MashmoolAvarez = _MashmoolAvarez; _MashmoolAvarez = value; OnPropertyChanged("MashmoolAvarez", Old_MashmoolAvarez, value);}	
		}
		
		/// <summary>
		/// Paired with HadeaksarMeghdarKalaDarAnbar in CustomValidate; 0 on either side disables
		/// the min/max comparison.
		/// </summary>
		int _HadeaghalMeghdarKalaDarAnbar;
		[EntityPropertyInfo(Name = "HadeaghalMeghdarKalaDarAnbar")]
		public virtual int HadeaghalMeghdarKalaDarAnbar
		{
			get { return _HadeaghalMeghdarKalaDarAnbar; }
			set { object Old_HadeaghalMeghdarKalaDarAnbar = _HadeaghalMeghdarKalaDarAnbar; _HadeaghalMeghdarKalaDarAnbar = value; OnPropertyChanged("HadeaghalMeghdarKalaDarAnbar", Old_HadeaghalMeghdarKalaDarAnbar, value);}	
		}
		
		int _HadeaksarMeghdarKalaDarAnbar;
		[EntityPropertyInfo(Name = "HadeaksarMeghdarKalaDarAnbar")]
		public virtual int HadeaksarMeghdarKalaDarAnbar
		{
			get { return _HadeaksarMeghdarKalaDarAnbar; }
			set { object Old_HadeaksarMeghdarKalaDarAnbar = _HadeaksarMeghdarKalaDarAnbar; _HadeaksarMeghdarKalaDarAnbar = value; OnPropertyChanged("HadeaksarMeghdarKalaDarAnbar", Old_HadeaksarMeghdarKalaDarAnbar, value);}	
		}
		
		byte[] _Tasvir;
		/// <summary>
		/// Raw image bytes stored as an array; the property metadata declares its type as Image.
		/// </summary>
		[EntityPropertyInfo(Name = "Tasvir", Type = typeof(Image))]
		public virtual byte[] Tasvir
		{
			get { return _Tasvir; }
			set { object Old_Tasvir = _Tasvir; _Tasvir = value; OnPropertyChanged("Tasvir", Old_Tasvir, value);}	
		}
		
		bool? _Khedmat = false;
		/// <summary>
		/// Required and defaulted to false; the setter does no validation of its own.
		/// </summary>
		[EntityPropertyInfo(Name = "Khedmat")]
		[Required]
		[DefaultValue(false)]
		public virtual bool? Khedmat
		{
			get { return _Khedmat; }
			set { object Old_Khedmat = _Khedmat; _Khedmat = value; OnPropertyChanged("Khedmat", Old_Khedmat, value);}	
		}
		
		bool? _DastresiSari = false;
		[EntityPropertyInfo(Name = "DastresiSari")]
		[DefaultValue(false)]
		public virtual bool? DastresiSari
		{
			get { return _DastresiSari; }
			set { object Old_DastresiSari = _DastresiSari; _DastresiSari = value; OnPropertyChanged("DastresiSari", Old_DastresiSari, value);}	
		}
		
		decimal _MojoodiAvvalDoreh;
		[EntityPropertyInfo(Name = "MojoodiAvvalDoreh")]
		public virtual decimal MojoodiAvvalDoreh
		{
			get { return _MojoodiAvvalDoreh; }
			set { object Old_MojoodiAvvalDoreh = _MojoodiAvvalDoreh; _MojoodiAvvalDoreh = value; OnPropertyChanged("MojoodiAvvalDoreh", Old_MojoodiAvvalDoreh, value);}	
		}
		
		DateTime? _TarikhEngheza;
		/// <summary>
		/// The constructor fills this from DefaultDate when that value is non-null, so new items
		/// can start with an expiry date.
		/// </summary>
		[EntityPropertyInfo(Name = "TarikhEngheza")]
		public virtual DateTime? TarikhEngheza
		{
			get { return _TarikhEngheza; }
			set { object Old_TarikhEngheza = _TarikhEngheza; _TarikhEngheza = value; OnPropertyChanged("TarikhEngheza", Old_TarikhEngheza, value);}	
		}
		
		bool? _Seriali;
		[EntityPropertyInfo(Name = "Seriali")]
		public virtual bool? Seriali
		{
			get { return _Seriali; }
			set { object Old_Seriali = _Seriali; _Seriali = value; OnPropertyChanged("Seriali", Old_Seriali, value);}	
		}
		
		string _KeshvarSazandeh;
		[EntityPropertyInfo(Name = "KeshvarSazandeh")]
		public virtual string KeshvarSazandeh
		{
			get { return _KeshvarSazandeh; }
			set { object Old_KeshvarSazandeh = _KeshvarSazandeh; _KeshvarSazandeh = value; OnPropertyChanged("KeshvarSazandeh", Old_KeshvarSazandeh, value);}	
		}
		
		int _TedadSilandr;
		[EntityPropertyInfo(Name = "TedadSilandr")]
		public virtual int TedadSilandr
		{
			get { return _TedadSilandr; }
			set { object Old_TedadSilandr = _TedadSilandr; _TedadSilandr = value; OnPropertyChanged("TedadSilandr", Old_TedadSilandr, value);}	
		}
		
		int _Zarfiyat;
		[EntityPropertyInfo(Name = "Zarfiyat")]
		public virtual int Zarfiyat
		{
			get { return _Zarfiyat; }
			set { object Old_Zarfiyat = _Zarfiyat; _Zarfiyat = value; OnPropertyChanged("Zarfiyat", Old_Zarfiyat, value);}	
		}
		
		string _NoeSookht;
		[EntityPropertyInfo(Name = "NoeSookht")]
		public virtual string NoeSookht
		{
			get { return _NoeSookht; }
			set { object Old_NoeSookht = _NoeSookht; _NoeSookht = value; OnPropertyChanged("NoeSookht", Old_NoeSookht, value);}	
		}
		
		int _HajmMotor;
		[EntityPropertyInfo(Name = "HajmMotor")]
		public virtual int HajmMotor
		{
			get { return _HajmMotor; }
			set { object Old_HajmMotor = _HajmMotor; _HajmMotor = value; OnPropertyChanged("HajmMotor", Old_HajmMotor, value);}	
		}
		
		int _TedadCharkh;
		[EntityPropertyInfo(Name = "TedadCharkh")]
		public virtual int TedadCharkh
		{
			get { return _TedadCharkh; }
			set { object Old_TedadCharkh = _TedadCharkh; _TedadCharkh = value; OnPropertyChanged("TedadCharkh", Old_TedadCharkh, value);}	
		}
		
		int _TedadMehvar;
		[EntityPropertyInfo(Name = "TedadMehvar")]
		public virtual int TedadMehvar
		{
			get { return _TedadMehvar; }
			set { object Old_TedadMehvar = _TedadMehvar; _TedadMehvar = value; OnPropertyChanged("TedadMehvar", Old_TedadMehvar, value);}	
		}
		
		string _NoeKarbari;
		[EntityPropertyInfo(Name = "NoeKarbari")]
		public virtual string NoeKarbari
		{
			get { return _NoeKarbari; }
			set { object Old_NoeKarbari = _NoeKarbari; _NoeKarbari = value; OnPropertyChanged("NoeKarbari", Old_NoeKarbari, value);}	
		}
		
		string _TipKhodro;
		[EntityPropertyInfo(Name = "TipKhodro")]
		public virtual string TipKhodro
		{
			get { return _TipKhodro; }
			set { object Old_TipKhodro = _TipKhodro; _TipKhodro = value; OnPropertyChanged("TipKhodro", Old_TipKhodro, value);}	
		}
		
		bool? _GhabelSefaresh = true;
		[EntityPropertyInfo(Name = "GhabelSefaresh")]
		[DefaultValue(true)]
		public virtual bool? GhabelSefaresh
		{
			get { return _GhabelSefaresh; }
			set { object Old_GhabelSefaresh = _GhabelSefaresh; _GhabelSefaresh = value; OnPropertyChanged("GhabelSefaresh", Old_GhabelSefaresh, value);}	
		}
		
		bool? _GhabelForoosh = true;
		[EntityPropertyInfo(Name = "GhabelForoosh")]
		[DefaultValue(true)]
		public virtual bool? GhabelForoosh
		{
			get { return _GhabelForoosh; }
			set { object Old_GhabelForoosh = _GhabelForoosh; _GhabelForoosh = value; OnPropertyChanged("GhabelForoosh", Old_GhabelForoosh, value);}	
		}
		
		bool? _ErsalBeAnbar;
		[EntityPropertyInfo(Name = "ErsalBeAnbar")]
		public virtual bool? ErsalBeAnbar
		{
			get { return _ErsalBeAnbar; }
			set { object Old_ErsalBeAnbar = _ErsalBeAnbar; _ErsalBeAnbar = value; OnPropertyChanged("ErsalBeAnbar", Old_ErsalBeAnbar, value);}	
		}
		
		decimal _GheymatKharidArzBeRialLahzeei;
		/// <summary>
		/// Not mapped to storage: the value lives only on this instance, though the setter still
		/// raises a change notification like mapped properties do.
		/// </summary>
		[NotMapped]
		public virtual decimal GheymatKharidArzBeRialLahzeei
		{
			get { return _GheymatKharidArzBeRialLahzeei; }
			set { object Old_GheymatKharidArzBeRialLahzeei = _GheymatKharidArzBeRialLahzeei; _GheymatKharidArzBeRialLahzeei = value; OnPropertyChanged("GheymatKharidArzBeRialLahzeei", Old_GheymatKharidArzBeRialLahzeei, value);}	
		}
		
		string _ShomarehFani;
		[EntityPropertyInfo(Name = "ShomarehFani")]
		public virtual string ShomarehFani
		{
			get { return _ShomarehFani; }
			set { object Old_ShomarehFani = _ShomarehFani; _ShomarehFani = value; OnPropertyChanged("ShomarehFani", Old_ShomarehFani, value);}	
		}
		
		bool? _Faal = true;
		[EntityPropertyInfo(Name = "Faal")]
		[DefaultValue(true)]
		public virtual bool? Faal
		{
			get { return _Faal; }
			set { object Old_Faal = _Faal; _Faal = value; OnPropertyChanged("Faal", Old_Faal, value);}	
		}
		
		/// <summary>
		/// 0 means unset; a nonzero value must be unique across stored Kala rows, as checked in
		/// CustomValidate.
		/// </summary>
		int _ShomarehHafezehTarazo;
		[EntityPropertyInfo(Name = "ShomarehHafezehTarazo")]
		public virtual int ShomarehHafezehTarazo
		{
			get { return _ShomarehHafezehTarazo; }
			set { object Old_ShomarehHafezehTarazo = _ShomarehHafezehTarazo; _ShomarehHafezehTarazo = value; OnPropertyChanged("ShomarehHafezehTarazo", Old_ShomarehHafezehTarazo, value);}	
		}
		
		string _ShenasehMaliati;
		[EntityPropertyInfo(Name = "ShenasehMaliati")]
		public virtual string ShenasehMaliati
		{
			get { return _ShenasehMaliati; }
			set { object Old_ShenasehMaliati = _ShenasehMaliati; _ShenasehMaliati = value; OnPropertyChanged("ShenasehMaliati", Old_ShenasehMaliati, value);}	
		}
		
		/// <summary>
		/// A stored stock figure on the item itself, separate from MojoodiKol, which sums the
		/// MojoodiAnbar rows on each read.
		/// </summary>
		decimal _Mojoodi = 0;
		[EntityPropertyInfo(Name = "Mojoodi")]
		[DefaultValue(0)]
		public virtual decimal Mojoodi
		{
			get { return _Mojoodi; }
			set { object Old_Mojoodi = _Mojoodi; _Mojoodi = value; OnPropertyChanged("Mojoodi", Old_Mojoodi, value);}	
		}
		
		Kala _KalayePedar;
		/// <summary>
		/// Self-reference to another Kala; the setter keeps KalayePedarID in step in the same way
		/// as the other references.
		/// </summary>
		[EntityPropertyInfo(Name = "KalayePedar", ManyToOneColumns = "KalayePedarID")]
		public virtual Kala KalayePedar
		{
			get { return _KalayePedar; }
			set{ object Old_KalayePedar = _KalayePedar; _KalayePedar = value; if (!ForeignKeyInsertUpdate) { if(_KalayePedar != null) KalayePedarID = _KalayePedar.ID; else KalayePedarID = null;} OnPropertyChanged("KalayePedar", Old_KalayePedar, value);}	
		}
		
		/// <summary>
		/// Plain auto-properties written by the reference setters above. Assigning one directly
		/// changes neither the reference object nor raises a change notification.
		/// </summary>
		[EntityPropertyInfo(Name = "GoroohID", IsForeignKeyProperty = true)]
		public virtual int? GoroohID { get; set; }
		
		[EntityPropertyInfo(Name = "VahedID", IsForeignKeyProperty = true)]
		public virtual int? VahedID { get; set; }
		
		[EntityPropertyInfo(Name = "VahedAnbarID", IsForeignKeyProperty = true)]
		public virtual int? VahedAnbarID { get; set; }
		
		[EntityPropertyInfo(Name = "AkharinArzID", IsForeignKeyProperty = true)]
		public virtual int? AkharinArzID { get; set; }
		
		[EntityPropertyInfo(Name = "KalayePedarID", IsForeignKeyProperty = true)]
		public virtual int? KalayePedarID { get; set; }
		
		/// <summary>
		/// Mapped child collection keyed by KalaID. Its backing field starts as an empty list, so a
		/// new item has a list to wrap.
		/// </summary>
		[EntityPropertyInfo(Name = "MojoodiAnbarHa", KeyColumns = "KalaID", ParentChildRelation = true)]
		public virtual IList<MojoodiAnbar> PersistentMojoodiAnbarHa {
			get { return _PersistentMojoodiAnbarHa;}
			set { _PersistentMojoodiAnbarHa = value;	}
		}
		
		EList<MojoodiAnbar> _MojoodiAnbarHa;
		public virtual EList<MojoodiAnbar> MojoodiAnbarHa { 
			// On first read, wraps the persistent list with ToEList(true) and subscribes
			// MojoodiAnbarHaChanged; later reads return the same wrapper.
			get {				
				if(_MojoodiAnbarHa == null){
					_MojoodiAnbarHa =  PersistentMojoodiAnbarHa.ToEList(true);
					_MojoodiAnbarHa.ListChanged += MojoodiAnbarHaChanged;
				}
				return _MojoodiAnbarHa;
			}			
			set { 
				// Assignment is allowed only while no wrapper exists. Any earlier read of
				// MojoodiAnbarHa, including through MojoodiAnbarHaAvailable, creates one, and this
				// line then throws ApplicationException.
				if(_MojoodiAnbarHa != null) throw new System.ApplicationException("This property isn't updatable after initialization");
				_MojoodiAnbarHa = value;
				// The persistent list is replaced by the MojoodiAnbar items of the new list, and
				// the handler is attached before the collection change is announced.
				PersistentMojoodiAnbarHa = _MojoodiAnbarHa.OfType<MojoodiAnbar>();
				_MojoodiAnbarHa.ListChanged += MojoodiAnbarHaChanged;
				OnCollectionChanged("MojoodiAnbarHa",MojoodiAnbarHa); 
 			}
		}
		
		/// <summary>
		/// Raises a collection change for every list change. For an added row, it also sets the
		/// row's Kala reference to this item through UpdateCollectionReferenceToParent and then
		/// calls AfterCreation on it, in that order, so the row already knows its parent when it
		/// initialises.
		/// </summary>
		void MojoodiAnbarHaChanged(object sender, ListChangedEventArgs args)
		{
			OnCollectionChanged("MojoodiAnbarHa",MojoodiAnbarHa);
			if(args.ListChangedType == ListChangedType.ItemAdded)
			{
				UpdateCollectionReferenceToParent(MojoodiAnbarHa, args.NewIndex, "Kala");				
				MojoodiAnbarHa[args.NewIndex].AfterCreation();
 			}

 		}
		
		
		#endregion Basic
		
		#region IsAvailable_Properties

		/// <summary>
		/// Each ...Available property reports whether a value is set: reference and nullable values
		/// must be non-null, numeric values nonzero, and the collection non-empty.
		/// </summary>
		public virtual bool CodeAvailable
		{
			get { return Code != 0; }
		}
		public virtual bool OnvanAvailable
		{
			get { return Onvan != null; }
		}
		public virtual bool CodeTakhasosiAvailable
		{
			get { return CodeTakhasosi != null; }
		}
		public virtual bool GoroohAvailable
		{
			get { return Gorooh != null; }
		}
		public virtual bool MalzoomatAvailable
		{
			get { return Malzoomat!=null; }
		}
		public virtual bool TozihatKalaAvailable
		{
			get { return TozihatKala != null; }
		}
		public virtual bool VahedAvailable
		{
			get { return Vahed != null; }
		}
		public virtual bool VahedAnbarAvailable
		{
			get { return VahedAnbar != null; }
		}
		public virtual bool ZaribTabdilVahedAvailable
		{
			get { return ZaribTabdilVahed!=0; }
		}
		public virtual bool BarcodeAvailable
		{
			get { return Barcode != null; }
		}
		public virtual bool IranCodeAvailable
		{
			get { return IranCode != null; }
		}
		public virtual bool TozihatAvailable
		{
			get { return Tozihat != null; }
		}
		public virtual bool GheymatForooshAvailable
		{
			get { return GheymatForoosh!=0; }
		}
		public virtual bool GheymatMianginKharidAvailable
		{
			get { return GheymatMianginKharid!=0; }
		}
		public virtual bool AkharinGheymatKharidAvailable
		{
			get { return AkharinGheymatKharid!=0; }
		}
		public virtual bool GheymatAvailable
		{
			get { return Gheymat!=0; }
		}
		public virtual bool GheymatKharidBeVahedJozAvailable
		{
			get { return GheymatKharidBeVahedJoz!=0; }
		}
		public virtual bool AkharinGheymatKharidArziAvailable
		{
			get { return AkharinGheymatKharidArzi!=0; }
		}
		public virtual bool AkharinArzAvailable
		{
			get { return AkharinArz != null; }
		}
		public virtual bool GheymatOmdehAvailable
		{
			get { return GheymatOmdeh!=0; }
		}
		public virtual bool GheymatHamkarAvailable
		{
			get { return GheymatHamkar!=0; }
		}
		public virtual bool Gheymat4Available
		{
			get { return Gheymat4!=0; }
		}
		public virtual bool MashmoolMaliatAvailable
		{
			get { return MashmoolMaliat!=null; }
		}
		public virtual bool MashmoolAvarezAvailable
		{
			get { return MashmoolAvarez!=null; }
		}
		public virtual bool HadeaghalMeghdarKalaDarAnbarAvailable
		{
			get { return HadeaghalMeghdarKalaDarAnbar!=0; }
		}
		public virtual bool HadeaksarMeghdarKalaDarAnbarAvailable
		{
			get { return HadeaksarMeghdarKalaDarAnbar!=0; }
		}
		public virtual bool TasvirAvailable
		{
			get { return Tasvir != null; }
		}
		public virtual bool KhedmatAvailable
		{
			get { return Khedmat!=null; }
		}
		public virtual bool DastresiSariAvailable
		{
			get { return DastresiSari!=null; }
		}
		public virtual bool MojoodiAvvalDorehAvailable
		{
			get { return MojoodiAvvalDoreh!=0; }
		}
		public virtual bool TarikhEnghezaAvailable
		{
			get { return TarikhEngheza!=null; }
		}
		public virtual bool SerialiAvailable
		{
			get { return Seriali!=null; }
		}
		public virtual bool KeshvarSazandehAvailable
		{
			get { return KeshvarSazandeh != null; }
		}
		public virtual bool TedadSilandrAvailable
		{
			get { return TedadSilandr!=0; }
		}
		public virtual bool ZarfiyatAvailable
		{
			get { return Zarfiyat!=0; }
		}
		public virtual bool NoeSookhtAvailable
		{
			get { return NoeSookht != null; }
		}
		public virtual bool HajmMotorAvailable
		{
			get { return HajmMotor!=0; }
		}
		public virtual bool TedadCharkhAvailable
		{
			get { return TedadCharkh!=0; }
		}
		public virtual bool TedadMehvarAvailable
		{
			get { return TedadMehvar!=0; }
		}
		public virtual bool NoeKarbariAvailable
		{
			get { return NoeKarbari != null; }
		}
		public virtual bool TipKhodroAvailable
		{
			get { return TipKhodro != null; }
		}
		public virtual bool GhabelSefareshAvailable
		{
			get { return GhabelSefaresh!=null; }
		}
		public virtual bool GhabelForooshAvailable
		{
			get { return GhabelForoosh!=null; }
		}
		/// <summary>
		/// Reading this builds the MojoodiAnbarHa wrapper as a side effect, after which the
		/// MojoodiAnbarHa setter can no longer be used.
		/// </summary>
		public virtual bool MojoodiAnbarHaAvailable
		{
			get { return MojoodiAnbarHa.Count>0; }
		}
		public virtual bool ErsalBeAnbarAvailable
		{
			get { return ErsalBeAnbar!=null; }
		}
		public virtual bool GheymatKharidArzBeRialLahzeeiAvailable
		{
			get { return GheymatKharidArzBeRialLahzeei!=0; }
		}
		public virtual bool ShomarehFaniAvailable
		{
			get { return ShomarehFani != null; }
		}
		public virtual bool FaalAvailable
		{
			get { return Faal!=null; }
		}
		public virtual bool ShomarehHafezehTarazoAvailable
		{
			get { return ShomarehHafezehTarazo!=0; }
		}
		public virtual bool ShenasehMaliatiAvailable
		{
			get { return ShenasehMaliati != null; }
		}
		public virtual bool MojoodiAvailable
		{
			get { return Mojoodi!=0; }
		}
		public virtual bool KalayePedarAvailable
		{
			get { return KalayePedar != null; }
		}
		
		#endregion IsAvailable_Properties
      
		#region Custom Code
		/// <summary>
		/// Returns Onvan unchanged, so unlike PartialTitle it gives null for an untitled item.
		/// </summary>
		public override string Title
		{
			get { return Onvan; }
		}
		
		/// <summary>
		/// Typed view of SisterEntity. The cast throws if SisterEntity holds an entity that is not
		/// a Kala; a null SisterEntity gives null.
		/// </summary>
		public virtual Kala KalaSisterEntity
		{
			get
			{
				return (Kala)SisterEntity;
			}
			set { SisterEntity = (EntityObject)value; }
		}

		/// <summary>
		/// The ID as text, which is "0" until the database assigns an identity.
		/// </summary>
		public override string Identifier
		{
			get { return ID.ToString(); }
		}
		/// <summary>
		/// Starts non-null so that the first read of MojoodiAnbarHa has a list to wrap on a newly
		/// constructed item.
		/// </summary>
		IList<MojoodiAnbar> _PersistentMojoodiAnbarHa = new List<MojoodiAnbar>();
		#endregion Custom Code
		#region Constructor

		/// <summary>
		/// Passes the names of the properties that have initial defaults to
		/// CallCalculateProperties. If that reaches CalculateProperties, the ZaribTabdilVahed entry
		/// sets GheymatKharidBeVahedJoz to 0 / 1 = 0 for a new item.
		/// </summary>
		public Kala()
		{
			CallCalculateProperties("ZaribTabdilVahed",
"MashmoolMaliat","MashmoolAvarez","Khedmat","DastresiSari","GhabelSefaresh","GhabelForoosh","Faal","Mojoodi");
			if(DefaultDate != null) { TarikhEngheza = DefaultDate; }
		}

		#endregion Constructor
		
		#region Validate
		
		/// <summary>
		/// Repeats the setter-time checks for the five validated fields, then validates the
		/// persisted stock rows, and only then calls the base validation.
		/// </summary>
		public override void Validate()
		{
			Validate_String("Onvan", Onvan);
			Validate_Entity("Vahed", Vahed);
			Validate_Entity("VahedAnbar", VahedAnbar);
			Validate_Integer("ZaribTabdilVahed", ZaribTabdilVahed);
			Validate_Decimal("GheymatForoosh", GheymatForoosh);

			Validate("MojoodiAnbarHa", PersistentMojoodiAnbarHa);
			base.Validate();
		}
		
		#endregion Validate
		
		
		#region Calculate Properties

		/// <summary>
		/// The base calculation runs first. Because &amp;&amp; binds tighter than ||, only the
		/// Vahed case requires a non-null Vahed; ZaribTabdilVahed and Gheymat changes always enter
		/// the block.
		/// </summary>
		protected override void CalculateProperties(string changedPropertyName)
		{
			base.CalculateProperties(changedPropertyName);
			if(changedPropertyName == "Vahed" && Vahed != null
			|| changedPropertyName == "ZaribTabdilVahed"
			|| changedPropertyName == "Gheymat")
			{
				// Recomputes the per-small-unit purchase price as price divided by the conversion
				// factor. For example, Gheymat 120000 with ZaribTabdilVahed 12 gives 10000.
				// A factor of 0 skips the division and leaves the last computed per-unit price
				// in place.
				if (ZaribTabdilVahed != 0)
					GheymatKharidBeVahedJoz = Gheymat / ZaribTabdilVahed;
			}
		}
		
		
		#endregion Calculate Properties

		#region Fetch Basic Information
		
		/// <summary>
		/// Lists the references to load along with a Kala: only Vahed and Gorooh, not VahedAnbar,
		/// AkharinArz or KalayePedar.
		/// </summary>
		[FetchPath]
		public static List<string> GetFetchPath()
		{
			return new List<string>(){
				"Vahed","Gorooh"
			};
		}

		#endregion Fetch Basic Information
		#region Custom Validate
		
		/// <summary>
		/// An unmapped flag with no change notification that chooses how the duplicate-code check
		/// treats this item's own row.
		/// </summary>
		bool _checkDuplicateCodeExternal;
		public virtual bool checkDuplicateCodeExternal
		{
			get { return _checkDuplicateCodeExternal; }
			set { _checkDuplicateCodeExternal = value; }
		}
		/// <summary>
		/// Each check below queries the stored Kala rows and either sets its property's error
		/// message or clears it with null, so a later run removes an error that has since been
		/// resolved.
		/// </summary>
		public override void CustomValidate()
		{
			base.CustomValidate();
			
			// When the flag is false, this item's own row is excluded by ID unless ID is 0. For
			// example, with Code 105 and ID 7, another row with Code 105 sets the error, while row
			// 7 alone clears it.
			if (!checkDuplicateCodeExternal)
			{				
				if (Code != 0 && ForooshgahContext.Kala.Where(kala => kala.Code == Code && (ID == 0 || kala.ID != ID)).Count() != 0)
					SetPropertyError("Code", "کد نمی تواند تکراری باشد");
				else
					SetPropertyError("Code", null);	
			}
			else
			{
				// When the flag is true, no row is excluded by ID: any stored Kala with the same
				// nonzero Code sets the error.
				if (Code != 0 && ForooshgahContext.Kala.Where(kala => kala.Code == Code).Count() != 0)
					SetPropertyError("Code", "کد نمی تواند تکراری باشد");
				else
					SetPropertyError("Code", null);
			}
					
			// The check runs only for a nonzero memory number. This item's row is excluded unless
			// it is unsaved (ID 0), in which case every stored row is compared.
			if (ShomarehHafezehTarazo != 0 && ForooshgahContext.Kala.Where(kala => (ID == 0 || kala.ID != ID) && kala.ShomarehHafezehTarazo == ShomarehHafezehTarazo).Count() != 0)
				SetPropertyError("ShomarehHafezehTarazo", "شماره حافظه ترازو نمی تواند تکراری باشد");
			else
				SetPropertyError("ShomarehHafezehTarazo", null);
			
			// Barcode uniqueness is checked only when ControlBarcodeTekrari is false. An empty or
			// missing barcode, entered or stored, never counts as a duplicate. When the setting is
			// true, this property error is neither set nor cleared here.
			if (ForooshgahContext.ValidationSettings.ControlBarcodeTekrari == false)
				SetPropertyError("Barcode", !string.IsNullOrEmpty(Barcode) && ForooshgahContext.Kala.Where(kala => kala.Barcode == Barcode && (ID == 0 || kala.ID != ID) && kala.Barcode != "").Count() != 0 ? "بارکد نمی تواند تکراری باشد." : null);

			// The blank-title check runs unless Onvan already has an error containing the required
			// message. A title made only of spaces is trimmed to empty and gets that message.
			if ((!propertyErrors.ContainsKey("Onvan") || !propertyErrors["Onvan"].Contains("اجباری است")) )
				SetPropertyError("Onvan", Onvan.Trim() == "" ? "اجباری است" : null);
			
			// The duplicate-title check is skipped while the required message is in place, so a
			// blank title keeps its required error instead of having it replaced or cleared.
			if ((!propertyErrors.ContainsKey("Onvan") || !propertyErrors["Onvan"].Contains("اجباری است")) )
				SetPropertyError("Onvan", ForooshgahContext.Kala.Where(kala => kala.Onvan == Onvan && (ID == 0 || kala.ID != ID)).Count() != 0 ? "عنوان کالا نمی تواند تکراری باشد." : null);
			
			// Compares only when both limits are nonzero. For example, a minimum of 50 with a
			// maximum of 20 puts the error on HadeaghalMeghdarKalaDarAnbar, while a maximum of 0
			// skips the check and clears the error.
			if (HadeaksarMeghdarKalaDarAnbar != 0 && HadeaghalMeghdarKalaDarAnbar != 0 && HadeaksarMeghdarKalaDarAnbar < HadeaghalMeghdarKalaDarAnbar)
				SetPropertyError("HadeaghalMeghdarKalaDarAnbar", "حداقل موجودی مجاز در انبار نمی تواند از حداکثر بیشتر باشد.");
			else
				SetPropertyError("HadeaghalMeghdarKalaDarAnbar", null);
			
		}
		
		#endregion Custom Validate
	}
}
