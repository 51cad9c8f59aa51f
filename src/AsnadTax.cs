/*
 * Holds one AsnadTax record as a flat set of properties on EntityObject, with no collections or
 * object references. Each property keeps its value in a private field. Its setter stores the new
 * value first, then passes the property name with the old and new values to OnPropertyChanged.
 * This happens on every assignment, even when the value is unchanged. A second set of read-only
 * ...Available properties reports, for each field, whether it differs from its type's default. The
 * constructor seeds the three DateTime? fields from DefaultDate.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Commons.Reactive;
using Mercury.Framework;
using Mercury.Framework.Expressions;

namespace Forooshgah
{
	/// <summary>
	/// The attribute carries a View name beside the entity Name; the other entities in this
	/// document give only a Name.
	/// </summary>
	[EntityInfo(Name="AsnadTax",View="AsnadTaxView")]
	public class AsnadTax : EntityObject
	{
		private int _ID;
		/// <summary>
		/// Key, Identity generation and Required together mark ID as the database-generated primary
		/// key. A new instance therefore starts at 0 here, which Identifier turns into "0".
		/// </summary>
		[EntityPropertyInfo(Name="ID",Identifier=true)]
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		[Required]
		public override int ID {
			get {
				return this._ID;
			}
			set {
				// The old value is read before the overwrite so the notification can carry both
				// values. Every setter in this class repeats the same read, store, notify
				// sequence.
				var oldValue=this._ID;
				this._ID = value;
				this.OnPropertyChanged("ID", oldValue, value);
			}
		}
		
		private int _SanadID;
		/// <summary>
		/// A plain int, so a missing reference can only be stored as 0, and SanadIDAvailable reads
		/// 0 as absent.
		/// </summary>
		[EntityPropertyInfo(Name="SanadID")]
		public virtual int SanadID {
			get {
				return this._SanadID;
			}
			set {
				var oldValue=this._SanadID;
				this._SanadID = value;
				this.OnPropertyChanged("SanadID", oldValue, value);
			}
		}
		
		private NoeSanad? _NoeSanad;
		/// <summary>
		/// Nullable, so "not set" is null rather than an enum member. NoeSanadAvailable checks
		/// HasValue, so a member whose numeric value is 0 still counts as set.
		/// </summary>
		[EntityPropertyInfo(Name="NoeSanad")]
		public virtual NoeSanad? NoeSanad {
			get {
				return this._NoeSanad;
			}
			set {
				var oldValue=this._NoeSanad;
				this._NoeSanad = value;
				this.OnPropertyChanged("NoeSanad", oldValue, value);
			}
		}
		
		private string _ShomarehSanad;
		/// <summary>
		/// Null means absent; an empty string is stored as a value and ShomarehSanadAvailable
		/// reports it as present.
		/// </summary>
		[EntityPropertyInfo(Name="ShomarehSanad")]
		public virtual string ShomarehSanad {
			get {
				return this._ShomarehSanad;
			}
			set {
				var oldValue=this._ShomarehSanad;
				this._ShomarehSanad = value;
				this.OnPropertyChanged("ShomarehSanad", oldValue, value);
			}
		}
		
		private string _NoeForoosh;
		/// <summary>
		/// Held as plain text here with no link to the NoeForoosh type that Jashnvareh relates to.
		/// </summary>
		[EntityPropertyInfo(Name="NoeForoosh")]
		public virtual string NoeForoosh {
			get {
				return this._NoeForoosh;
			}
			set {
				var oldValue=this._NoeForoosh;
				this._NoeForoosh = value;
				this.OnPropertyChanged("NoeForoosh", oldValue, value);
			}
		}
		
		private DateTime? _Tarikh;
		/// <summary>
		/// One of the three dates the constructor seeds from DefaultDate when that is non-null.
		/// </summary>
		[EntityPropertyInfo(Name="Tarikh")]
		public virtual DateTime? Tarikh {
			get {
				return this._Tarikh;
			}
			set {
				var oldValue=this._Tarikh;
				this._Tarikh = value;
				this.OnPropertyChanged("Tarikh", oldValue, value);
			}
		}
		
		private string _TarikhShamsi;
		/// <summary>
		/// Nothing in this class derives TarikhShamsi from Tarikh, and the constructor leaves it
		/// null. Callers that set one must set the other themselves to keep them consistent.
		/// </summary>
		[EntityPropertyInfo(Name="TarikhShamsi")]
		public virtual string TarikhShamsi {
			get {
				return this._TarikhShamsi;
			}
			set {
				var oldValue=this._TarikhShamsi;
				this._TarikhShamsi = value;
				this.OnPropertyChanged("TarikhShamsi", oldValue, value);
			}
		}
		
		private string _NamTarafMoghabel;
		[EntityPropertyInfo(Name="NamTarafMoghabel")]
		public virtual string NamTarafMoghabel {
			get {
				return this._NamTarafMoghabel;
			}
			set {
				var oldValue=this._NamTarafMoghabel;
				this._NamTarafMoghabel = value;
				this.OnPropertyChanged("NamTarafMoghabel", oldValue, value);
			}
		}
		
		private VazeyatTasvieh? _VazeyatTasvieh;
		/// <summary>
		/// Nullable enum; VazeyatTasviehAvailable is false only for null.
		/// </summary>
		[EntityPropertyInfo(Name="VazeyatTasvieh")]
		public virtual VazeyatTasvieh? VazeyatTasvieh {
			get {
				return this._VazeyatTasvieh;
			}
			set {
				var oldValue=this._VazeyatTasvieh;
				this._VazeyatTasvieh = value;
				this.OnPropertyChanged("VazeyatTasvieh", oldValue, value);
			}
		}
		
		private decimal _JamBahayeKol;
		/// <summary>
		/// JamBahayeKol, JamMaliat, JamAvarez, Mandeh and SarJam are independent decimals. None is
		/// computed from the others in this class, so any totals or balance must be assigned by the
		/// caller.
		/// </summary>
		[EntityPropertyInfo(Name="JamBahayeKol")]
		public virtual decimal JamBahayeKol {
			get {
				return this._JamBahayeKol;
			}
			set {
				var oldValue=this._JamBahayeKol;
				this._JamBahayeKol = value;
				this.OnPropertyChanged("JamBahayeKol", oldValue, value);
			}
		}
		
		private decimal _JamMaliat;
		[EntityPropertyInfo(Name="JamMaliat")]
		public virtual decimal JamMaliat {
			get {
				return this._JamMaliat;
			}
			set {
				var oldValue=this._JamMaliat;
				this._JamMaliat = value;
				this.OnPropertyChanged("JamMaliat", oldValue, value);
			}
		}
		
		private decimal _JamAvarez;
		[EntityPropertyInfo(Name="JamAvarez")]
		public virtual decimal JamAvarez {
			get {
				return this._JamAvarez;
			}
			set {
				var oldValue=this._JamAvarez;
				this._JamAvarez = value;
				this.OnPropertyChanged("JamAvarez", oldValue, value);
			}
		}
		
		private decimal _Mandeh;
		[EntityPropertyInfo(Name="Mandeh")]
		public virtual decimal Mandeh {
			get {
				return this._Mandeh;
			}
			set {
				var oldValue=this._Mandeh;
				this._Mandeh = value;
				this.OnPropertyChanged("Mandeh", oldValue, value);
			}
		}
		
		private decimal _SarJam;
		[EntityPropertyInfo(Name="SarJam")]
		public virtual decimal SarJam {
			get {
				return this._SarJam;
			}
			set {
				var oldValue=this._SarJam;
				this._SarJam = value;
				this.OnPropertyChanged("SarJam", oldValue, value);
			}
		}
		
		private int _State;
		/// <summary>
		/// State and OnvanState are separate fields; assigning one does not change the other.
		/// </summary>
		[EntityPropertyInfo(Name="State")]
		public virtual int State {
			get {
				return this._State;
			}
			set {
				var oldValue=this._State;
				this._State = value;
				this.OnPropertyChanged("State", oldValue, value);
			}
		}
		
		private string _OnvanState;
		[EntityPropertyInfo(Name="OnvanState")]
		public virtual string OnvanState {
			get {
				return this._OnvanState;
			}
			set {
				var oldValue=this._OnvanState;
				this._OnvanState = value;
				this.OnPropertyChanged("OnvanState", oldValue, value);
			}
		}
		
		private string _OnvanNoeSanad;
		/// <summary>
		/// Not derived from NoeSanad; the two are set independently.
		/// </summary>
		[EntityPropertyInfo(Name="OnvanNoeSanad")]
		public virtual string OnvanNoeSanad {
			get {
				return this._OnvanNoeSanad;
			}
			set {
				var oldValue=this._OnvanNoeSanad;
				this._OnvanNoeSanad = value;
				this.OnPropertyChanged("OnvanNoeSanad", oldValue, value);
			}
		}
		
		private int _TarafMoghabelID;
		[EntityPropertyInfo(Name="TarafMoghabelID")]
		public virtual int TarafMoghabelID {
			get {
				return this._TarafMoghabelID;
			}
			set {
				var oldValue=this._TarafMoghabelID;
				this._TarafMoghabelID = value;
				this.OnPropertyChanged("TarafMoghabelID", oldValue, value);
			}
		}
		
		private bool? _IsClosed;
		/// <summary>
		/// Three states: true, false and null. IsClosedAvailable is true for both true and false.
		/// </summary>
		[EntityPropertyInfo(Name="IsClosed")]
		public virtual bool? IsClosed {
			get {
				return this._IsClosed;
			}
			set {
				var oldValue=this._IsClosed;
				this._IsClosed = value;
				this.OnPropertyChanged("IsClosed", oldValue, value);
			}
		}
		
		private int _DorehMaliID;
		[EntityPropertyInfo(Name="DorehMaliID")]
		public virtual int DorehMaliID {
			get {
				return this._DorehMaliID;
			}
			set {
				var oldValue=this._DorehMaliID;
				this._DorehMaliID = value;
				this.OnPropertyChanged("DorehMaliID", oldValue, value);
			}
		}
		
		private string _OnvanVazeyatSefaresh;
		/// <summary>
		/// Stored separately from AkharinVazeyatSefaresh; no code here keeps the text and the enum
		/// in step.
		/// </summary>
		[EntityPropertyInfo(Name="OnvanVazeyatSefaresh")]
		public virtual string OnvanVazeyatSefaresh {
			get {
				return this._OnvanVazeyatSefaresh;
			}
			set {
				var oldValue=this._OnvanVazeyatSefaresh;
				this._OnvanVazeyatSefaresh = value;
				this.OnPropertyChanged("OnvanVazeyatSefaresh", oldValue, value);
			}
		}
		
		private VazeyatSefaresh? _AkharinVazeyatSefaresh;
		[EntityPropertyInfo(Name="AkharinVazeyatSefaresh")]
		public virtual VazeyatSefaresh? AkharinVazeyatSefaresh {
			get {
				return this._AkharinVazeyatSefaresh;
			}
			set {
				var oldValue=this._AkharinVazeyatSefaresh;
				this._AkharinVazeyatSefaresh = value;
				this.OnPropertyChanged("AkharinVazeyatSefaresh", oldValue, value);
			}
		}
		
		private int _SandooghdarID;
		/// <summary>
		/// SandooghdarID and SandooghdarName are assigned independently; changing the ID does not
		/// refresh the name.
		/// </summary>
		[EntityPropertyInfo(Name="SandooghdarID")]
		public virtual int SandooghdarID {
			get {
				return this._SandooghdarID;
			}
			set {
				var oldValue=this._SandooghdarID;
				this._SandooghdarID = value;
				this.OnPropertyChanged("SandooghdarID", oldValue, value);
			}
		}
		
		private string _SandooghdarName;
		[EntityPropertyInfo(Name="SandooghdarName")]
		public virtual string SandooghdarName {
			get {
				return this._SandooghdarName;
			}
			set {
				var oldValue=this._SandooghdarName;
				this._SandooghdarName = value;
				this.OnPropertyChanged("SandooghdarName", oldValue, value);
			}
		}
		
		private int _AnbarID;
		[EntityPropertyInfo(Name="AnbarID")]
		public virtual int AnbarID {
			get {
				return this._AnbarID;
			}
			set {
				var oldValue=this._AnbarID;
				this._AnbarID = value;
				this.OnPropertyChanged("AnbarID", oldValue, value);
			}
		}
		
		private int _ShomarehMiz;
		/// <summary>
		/// A 0 here reads as not available through ShomarehMizAvailable, the same as every int
		/// field.
		/// </summary>
		[EntityPropertyInfo(Name="ShomarehMiz")]
		public virtual int ShomarehMiz {
			get {
				return this._ShomarehMiz;
			}
			set {
				var oldValue=this._ShomarehMiz;
				this._ShomarehMiz = value;
				this.OnPropertyChanged("ShomarehMiz", oldValue, value);
			}
		}
		
		private DateTime? _TarikhFactorAsli;
		/// <summary>
		/// Seeded from DefaultDate by the constructor, like Tarikh and TarikhEbtal.
		/// </summary>
		[EntityPropertyInfo(Name="TarikhFactorAsli")]
		public virtual DateTime? TarikhFactorAsli {
			get {
				return this._TarikhFactorAsli;
			}
			set {
				var oldValue=this._TarikhFactorAsli;
				this._TarikhFactorAsli = value;
				this.OnPropertyChanged("TarikhFactorAsli", oldValue, value);
			}
		}
		
		private DateTime? _TarikhEbtal;
		/// <summary>
		/// Because the constructor seeds this date too, TarikhEbtalAvailable is already true on a
		/// new instance whenever DefaultDate is non-null.
		/// </summary>
		[EntityPropertyInfo(Name="TarikhEbtal")]
		public virtual DateTime? TarikhEbtal {
			get {
				return this._TarikhEbtal;
			}
			set {
				var oldValue=this._TarikhEbtal;
				this._TarikhEbtal = value;
				this.OnPropertyChanged("TarikhEbtal", oldValue, value);
			}
		}
		
		private int _PeykID;
		[EntityPropertyInfo(Name="PeykID")]
		public virtual int PeykID {
			get {
				return this._PeykID;
			}
			set {
				var oldValue=this._PeykID;
				this._PeykID = value;
				this.OnPropertyChanged("PeykID", oldValue, value);
			}
		}
		
		private bool? _Biroonbar;
		/// <summary>
		/// Nullable bool; BiroonbarAvailable is false only for null.
		/// </summary>
		[EntityPropertyInfo(Name="Biroonbar")]
		public virtual bool? Biroonbar {
			get {
				return this._Biroonbar;
			}
			set {
				var oldValue=this._Biroonbar;
				this._Biroonbar = value;
				this.OnPropertyChanged("Biroonbar", oldValue, value);
			}
		}
		
		private string _TaxId;
		/// <summary>
		/// TaxId, TaxReferenceNumber, TaxStatus, TaxSendStatus and TaxErrorMessage are set one by
		/// one. Nothing here ties the status text to the send flag or clears the error message.
		/// </summary>
		[EntityPropertyInfo(Name="TaxId")]
		public virtual string TaxId {
			get {
				return this._TaxId;
			}
			set {
				var oldValue=this._TaxId;
				this._TaxId = value;
				this.OnPropertyChanged("TaxId", oldValue, value);
			}
		}
		
		private string _TaxReferenceNumber;
		[EntityPropertyInfo(Name="TaxReferenceNumber")]
		public virtual string TaxReferenceNumber {
			get {
				return this._TaxReferenceNumber;
			}
			set {
				var oldValue=this._TaxReferenceNumber;
				this._TaxReferenceNumber = value;
				this.OnPropertyChanged("TaxReferenceNumber", oldValue, value);
			}
		}
		
		private string _TaxStatus;
		[EntityPropertyInfo(Name="TaxStatus")]
		public virtual string TaxStatus {
			get {
				return this._TaxStatus;
			}
			set {
				var oldValue=this._TaxStatus;
				this._TaxStatus = value;
				this.OnPropertyChanged("TaxStatus", oldValue, value);
			}
		}
		
		private bool? _TaxSendStatus;
		/// <summary>
		/// Unlike TaxStatus, this is a nullable bool, so it has three states and is unavailable
		/// only when null.
		/// </summary>
		[EntityPropertyInfo(Name="TaxSendStatus")]
		public virtual bool? TaxSendStatus {
			get {
				return this._TaxSendStatus;
			}
			set {
				var oldValue=this._TaxSendStatus;
				this._TaxSendStatus = value;
				this.OnPropertyChanged("TaxSendStatus", oldValue, value);
			}
		}
		
		private string _TaxErrorMessage;
		[EntityPropertyInfo(Name="TaxErrorMessage")]
		public virtual string TaxErrorMessage {
			get {
				return this._TaxErrorMessage;
			}
			set {
				var oldValue=this._TaxErrorMessage;
				this._TaxErrorMessage = value;
				this.OnPropertyChanged("TaxErrorMessage", oldValue, value);
			}
		}
		
		private int _ShobehID;
		[EntityPropertyInfo(Name="ShobehID")]
		public virtual int ShobehID {
			get {
				return this._ShobehID;
			}
			set {
				var oldValue=this._ShobehID;
				this._ShobehID = value;
				this.OnPropertyChanged("ShobehID", oldValue, value);
			}
		}
		
		/// <summary>
		/// Compares against 0 only, so a negative value counts as available. For example, SanadID =
		/// -1 gives true and SanadID = 0 gives false.
		/// </summary>
		public virtual bool SanadIDAvailable
		{
			get {
				return this.SanadID != default(int);
			}
		}
		
		/// <summary>
		/// Checks HasValue, not which member is stored.
		/// </summary>
		public virtual bool NoeSanadAvailable
		{
			get {
				return this.NoeSanad.HasValue;
			}
		}
		
		/// <summary>
		/// A reference comparison with null: "" and "   " both give true, and only null gives
		/// false.
		/// </summary>
		public virtual bool ShomarehSanadAvailable
		{
			get {
				return this.ShomarehSanad != default(string);
			}
		}
		
		public virtual bool NoeForooshAvailable
		{
			get {
				return this.NoeForoosh != default(string);
			}
		}
		
		/// <summary>
		/// Any stored date counts, including DateTime.MinValue.
		/// </summary>
		public virtual bool TarikhAvailable
		{
			get {
				return this.Tarikh.HasValue;
			}
		}
		
		public virtual bool TarikhShamsiAvailable
		{
			get {
				return this.TarikhShamsi != default(string);
			}
		}
		
		public virtual bool NamTarafMoghabelAvailable
		{
			get {
				return this.NamTarafMoghabel != default(string);
			}
		}
		
		public virtual bool VazeyatTasviehAvailable
		{
			get {
				return this.VazeyatTasvieh.HasValue;
			}
		}
		
		/// <summary>
		/// Decimal equality ignores scale, so 0m and 0.00m both give false, while -0.01m gives
		/// true.
		/// </summary>
		public virtual bool JamBahayeKolAvailable
		{
			get {
				return this.JamBahayeKol != default(decimal);
			}
		}
		
		public virtual bool JamMaliatAvailable
		{
			get {
				return this.JamMaliat != default(decimal);
			}
		}
		
		public virtual bool JamAvarezAvailable
		{
			get {
				return this.JamAvarez != default(decimal);
			}
		}
		
		public virtual bool MandehAvailable
		{
			get {
				return this.Mandeh != default(decimal);
			}
		}
		
		/// <summary>
		/// Same zero test as the other decimals; a SarJam that nets to exactly zero reads as not
		/// available.
		/// </summary>
		public virtual bool SarJamAvailable
		{
			get {
				return this.SarJam != default(decimal);
			}
		}
		
		public virtual bool StateAvailable
		{
			get {
				return this.State != default(int);
			}
		}
		
		public virtual bool OnvanStateAvailable
		{
			get {
				return this.OnvanState != default(string);
			}
		}
		
		public virtual bool OnvanNoeSanadAvailable
		{
			get {
				return this.OnvanNoeSanad != default(string);
			}
		}
		
		public virtual bool TarafMoghabelIDAvailable
		{
			get {
				return this.TarafMoghabelID != default(int);
			}
		}
		
		/// <summary>
		/// True when IsClosed is false as well as true; it tests for presence, not for the flag's
		/// value.
		/// </summary>
		public virtual bool IsClosedAvailable
		{
			get {
				return this.IsClosed.HasValue;
			}
		}
		
		public virtual bool DorehMaliIDAvailable
		{
			get {
				return this.DorehMaliID != default(int);
			}
		}
		
		public virtual bool OnvanVazeyatSefareshAvailable
		{
			get {
				return this.OnvanVazeyatSefaresh != default(string);
			}
		}
		
		/// <summary>
		/// HasValue only, like the other nullable enums in this class.
		/// </summary>
		public virtual bool AkharinVazeyatSefareshAvailable
		{
			get {
				return this.AkharinVazeyatSefaresh.HasValue;
			}
		}
		
		public virtual bool SandooghdarIDAvailable
		{
			get {
				return this.SandooghdarID != default(int);
			}
		}
		
		public virtual bool SandooghdarNameAvailable
		{
			get {
				return this.SandooghdarName != default(string);
			}
		}
		
		public virtual bool AnbarIDAvailable
		{
			get {
				return this.AnbarID != default(int);
			}
		}
		
		public virtual bool ShomarehMizAvailable
		{
			get {
				return this.ShomarehMiz != default(int);
			}
		}
		
		/// <summary>
		/// Follows the constructor seeding, so it is true on a new instance when DefaultDate is
		/// non-null.
		/// </summary>
		public virtual bool TarikhFactorAsliAvailable
		{
			get {
				return this.TarikhFactorAsli.HasValue;
			}
		}
		
		public virtual bool TarikhEbtalAvailable
		{
			get {
				return this.TarikhEbtal.HasValue;
			}
		}
		
		public virtual bool PeykIDAvailable
		{
			get {
				return this.PeykID != default(int);
			}
		}
		
		public virtual bool BiroonbarAvailable
		{
			get {
				return this.Biroonbar.HasValue;
			}
		}
		
		public virtual bool TaxIdAvailable
		{
			get {
				return this.TaxId != default(string);
			}
		}
		
		public virtual bool TaxReferenceNumberAvailable
		{
			get {
				return this.TaxReferenceNumber != default(string);
			}
		}
		
		public virtual bool TaxStatusAvailable
		{
			get {
				return this.TaxStatus != default(string);
			}
		}
		
		/// <summary>
		/// True for both true and false sends; only null reads as unavailable.
		/// </summary>
		public virtual bool TaxSendStatusAvailable
		{
			get {
				return this.TaxSendStatus.HasValue;
			}
		}
		
		public virtual bool TaxErrorMessageAvailable
		{
			get {
				return this.TaxErrorMessage != default(string);
			}
		}
		
		/// <summary>
		/// Same int rule as SanadIDAvailable: only 0 reads as absent.
		/// </summary>
		public virtual bool ShobehIDAvailable
		{
			get {
				return this.ShobehID != default(int);
			}
		}
		
		/// <summary>
		/// The string form of ID; an instance whose ID is still 0 yields "0".
		/// </summary>
		public override string Identifier {
			get {
				return ID.ToString();
			}
		}
		
		public AsnadTax()
		{
			// DefaultDate comes from the base class. When it is non-null, the three assignments go
			// through the setters, so each raises OnPropertyChanged with null as the old value
			// during construction. When it is null, all three dates stay null and their Available
			// flags read false.
			if (DefaultDate != null) {
				Tarikh = DefaultDate;
				TarikhFactorAsli = DefaultDate;
				TarikhEbtal = DefaultDate;
			}
		}
	}
}
