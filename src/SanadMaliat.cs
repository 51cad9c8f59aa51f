/*
 * Builds a per-quarter tax document that gathers the sale and purchase documents of one Persian
 * year and quarter, checks the data an export needs, and writes everything into a .mdb file over
 * Jet OLE DB. Create rejects a year and quarter that already have a document, gets the date range
 * from TarikhShorooPayanFasl, and adds one RadifSanadMaliat row for each matching SanadKala.
 * Adding rows to Asnad fires AsnadChanged, which sets each row's parent and calls its
 * AfterCreation. ValidateBeforeSaveAccess returns error text for the store record and the
 * counterparties; an empty string means nothing was flagged. SaveAccess then copies a template
 * file and fills its detail, header and store-details tables from database views filtered by this
 * document's ID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Mercury.Framework;
using System.IO;
using Commons.Foundation;
using Commons.DomainNotification;
using Commons.Reactive;
using System.Data.OleDb;
using static Mercury.Framework.SessionExtensions;
using static Commons.Database.IDbConnectionExtensions;
using System.Data;
using static Mercury.Json.SimpleJsonUtil;
using static System.Convert;
using System.Data.SqlClient;
using Commons.Foundation.SMS;
using Forooshgah;
using Forooshgah.Base;
using Forooshgah.Properties;

namespace Forooshgah {
	[EntityInfo(Name = "SanadMaliat", System = "LayerC")]
	public class SanadMaliat : Sanad {
		/// <summary>
		/// First day of the covered period; Create puts the period's last day in the inherited
		/// Tarikh.
		/// </summary>
		private DateTime? _TarikhShoro;
		private int _Sal;
		/// <summary>
		/// Quarter number; only 1 to 4 get real dates in TarikhShorooPayanFasl.
		/// </summary>
		private int _Fasl;
		/// <summary>
		/// Built lazily by the Asnad getter as an observable wrapper over _PersistentAsnad.
		/// </summary>
		private EList<RadifSanadMaliat> _Asnad;
		/// <summary>
		/// Starts as an empty list so the Asnad getter always has something to wrap, even on a new
		/// object.
		/// </summary>
		private IList<RadifSanadMaliat> _PersistentAsnad = new List<RadifSanadMaliat>();

		/// <summary>
		/// When EntityObject.DefaultDate is set it becomes TarikhShoro; Create overwrites it with
		/// the quarter start.
		/// </summary>
		public SanadMaliat() {
			if (EntityObject.DefaultDate.HasValue) {
				TarikhShoro = EntityObject.DefaultDate;
			}
		}

		/// <summary>
		/// This type reads and writes its last document number through
		/// SanadStates.AkharinShomarehSanadMaliat.
		/// </summary>
		public override int GetAkharinShomareh(SanadStates sanadStates) {
			return sanadStates.AkharinShomarehSanadMaliat;
		}

		public override void SetAkharinShomareh(SanadStates sanadStates, int value) {
			sanadStates.AkharinShomarehSanadMaliat = value;
		}
		/// <summary>
		/// Builds "sal/MM/DD" Persian date strings for the quarter's first and last day. Quarters 1
		/// and 2 end on day 31, quarter 3 ends on day 30, and quarter 4 ends on the last day of
		/// month 12. For example, sal 1400 with fasl 3 gives 1400/07/01 to 1400/09/30.
		/// </summary>
		public static void TarikhShorooPayanFasl(int sal, int fasl, out DateTime tarikhShoro, out DateTime tarikhPayan) {
			// Out parameters must be set on every path, so any fasl outside 1 to 4 returns
			// default(DateTime) for both dates.
			tarikhShoro = new DateTime();
			tarikhPayan = new DateTime();
			switch (fasl) {
				case 1:
					tarikhShoro = PersianDateUtil.GetDate(sal + "/01/01");
					tarikhPayan = PersianDateUtil.GetDate(sal + "/03/31");
					break;
				case 2:
					tarikhShoro = PersianDateUtil.GetDate(sal + "/04/01");
					tarikhPayan = PersianDateUtil.GetDate(sal + "/06/31");
					break;
				case 3:
					tarikhShoro = PersianDateUtil.GetDate(sal + "/07/01");
					tarikhPayan = PersianDateUtil.GetDate(sal + "/09/30");
					break;
				case 4:
					tarikhShoro = PersianDateUtil.GetDate(sal + "/10/01");
					// Month 12 has 29 days, or 30 in a leap year, so the length comes from
					// PersianCalendar and is not fixed.
					tarikhPayan = PersianDateUtil.GetDate(sal + "/12/" + new System.Globalization.PersianCalendar().GetDaysInMonth(sal, 12));
					break;
			}
		}

		public static SanadMaliat Create(int sal, int fasl) {
			using (SessionHandler sessionHandler = new SessionHandler()) {
				// Counts every stored document for this year and quarter, whatever its state. Any
				// match throws, so this path allows at most one document per quarter.
				var countOfNotCloses = sessionHandler.Session.Query<SanadMaliat>().Count(sanad => sanad.Sal == sal && sanad.Fasl == fasl);
				if (countOfNotCloses != 0)
					throw new ValidationException("گزارش فصلی قبلاً صادر شده است.");
			}
			var sanadMaliat = new SanadMaliat();
			sanadMaliat.AfterCreation();
			// The start date goes to TarikhShoro and the end date to Tarikh; later filtering
			// relies on both.
			TarikhShorooPayanFasl(sal, fasl, out DateTime tarikhShoro, out DateTime tarikhPayan);
			sanadMaliat.TarikhShoro = tarikhShoro;
			sanadMaliat.Tarikh = tarikhPayan;
			sanadMaliat.Sal = sal;
			sanadMaliat.Fasl = fasl;
			// Uses an inclusive day range on .Date, so the time of day is ignored. Only the four
			// sale and purchase types are kept, and only when unchanged or closed and not Deleted.
			// A source document whose Tarikh is null makes .Value throw.
			var listForoosh = ForooshgahContext.SanadKala.Where(sanad => sanad.Tarikh.Value.Date >= sanadMaliat.TarikhShoro.Value.Date && sanad.Tarikh.Value.Date <= sanadMaliat.Tarikh.Value.Date && (sanad.Type == "FactorForoosh" || sanad.Type == "BargashtAzForoosh" || sanad.Type == "FactorKharid" || sanad.Type == "OdatKharid")).Where(sanad => (sanad.State == (EntityState?)EntityState.Unchanged || sanad.IsClosed) && (sanad.State != (EntityState?)EntityState.Deleted)).ToList();
			// One localizer is made here and reused for every row's Persian type title.
			var noeSanadLocalizer = new NoeSanadLocalizer();
			listForoosh.ForEach(sanad =>
			{
				// Each source document is linked back to this document, which Create returns
				// unsaved.
				sanad.SanadMaliat = sanadMaliat;
				// Adding to Asnad raises ListChanged, which sets the row's parent and runs its
				// AfterCreation. The totals are copied from the document at this moment: SarJam
				// goes into Mablagh, JamMaliat into Maliat and JamAvarez into Avarez.
				sanadMaliat.Asnad.Add(new RadifSanadMaliat() {
					Factor = sanad,
					Shomareh = sanad.ShomarehSanad,
					Tarikh = sanad.Tarikh,
					NoeSanad = sanad.NoeSanad,
					OnvanNoeSanad = noeSanadLocalizer.GetLocal("fa", sanad.NoeSanad.ToString()),
					SarJamKalahayeMashmoolMaliat = sanad.SarJamKalahayeMashmoolMaliat,
					SarJamKalahayeMoafAzMaliat = sanad.SarJamKalahayeMoafAzMaliat,
					SarJamKalahayeMashmoolAvarez = sanad.SarJamKalahayeMashmoolAvarez,
					SarJamKalahayeMoafAzAvarez = sanad.SarJamKalahayeMoafAzAvarez,
					Mablagh = sanad.SarJam,
					Maliat = sanad.JamMaliat,
					Avarez = sanad.JamAvarez
				});
			});
			return sanadMaliat;
		}

		/// <summary>
		/// The template sits two directory levels above the base directory. The export fills
		/// Foroush_Detail and Foroush from the sales view, Kharid_Detail and Kharid from the
		/// purchases view, then writes one Moshakhasat row.
		/// </summary>
		public virtual void SaveAccess(string savingPath) {
			var basicPath = PathUtil.GetPathFromBaseDirectory("", "..\\..");

			// Overwriting means every export starts from the empty template instead of adding to
			// an earlier file.
			File.Copy(Path.Combine(basicPath, "TTMS.mdb"), savingPath, true);
			using (var oleDbConnection = new OleDbConnection("Provider=Microsoft.Jet.OleDb.4.0;" + "Data Source=" + savingPath))
			using (SessionHandler session = new SessionHandler()) {
				oleDbConnection.Open();

				// One insert per view row. OLE DB binds "?" placeholders by position, so the order
				// of the AddWithValue calls must match the column list; the parameter names are
				// not used for binding.
				session.Session.Connection.ExecuteReaderOnEachRow("Select * from dbo.MaliatForooshView Where SanadMaliatID = " + ID, reader => {
					OleDbCommand command2 = new OleDbCommand("Insert into Foroush_Detail ([Radif], [KalaKhadamatName], [BargashtType], [Price], [MaliatArzeshAfzoodeh], [AvarezArzeshAfzoodeh], [SayerAvarez], [TakhfifPrice], [HCKharidarTypeCode], [KharidarPostCode], [KharidarPerCityCode], [KharidarTell], [KharidarAddress], [KharidarName], [KharidarLastNameSherkatName], [KharidarEconomicNO], [KharidarNationalCode], [HCKharidarType1Code], [StateCode], [CityCode], [FactorNo], [FactorDate]) values (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)", oleDbConnection);
					command2.Parameters.AddWithValue("Radif", reader["Radif"].ToString());
					command2.Parameters.AddWithValue("KalaKhadamatName", reader["Onvan"].ToString());
					command2.Parameters.AddWithValue("BargashtType", reader["Bargashti"]);
					// Convert.ToUInt64 throws on negative amounts (OverflowException) and on
					// DBNull, stopping the export with earlier rows already in the file.
					command2.Parameters.AddWithValue("Price", Convert.ToUInt64(reader["MablaghGozaresh"]));
					command2.Parameters.AddWithValue("MaliatArzeshAfzoodeh", Convert.ToUInt64(reader["JamMaliat"]));
					command2.Parameters.AddWithValue("AvarezArzeshAfzoodeh", Convert.ToUInt64(reader["JamAvarez"]));
					// The other-levies column is always written as 0.
					command2.Parameters.AddWithValue("SayerAvarez", 0);
					command2.Parameters.AddWithValue("TakhfifPrice", Convert.ToUInt64(reader["MablaghTakhfif"]));
					command2.Parameters.AddWithValue("HCKharidarTypeCode", reader["NoeKharidar"]);
					command2.Parameters.AddWithValue("KharidarPostCode", reader["CodePosti"]);
					command2.Parameters.AddWithValue("KharidarPerCityCode", reader["PishCodeShahrestan"]);
					command2.Parameters.AddWithValue("KharidarTell", reader["Telephone"]);
					command2.Parameters.AddWithValue("KharidarAddress", reader["Adress"]);
					command2.Parameters.AddWithValue("KharidarName", reader["Nam"]);
					// Only Radif, Onvan and this name are turned into strings; the other fields
					// are passed as the raw reader values, DBNull included.
					command2.Parameters.AddWithValue("KharidarLastNameSherkatName", reader["NamSherkatNamKhanevadegi"].ToString());
					command2.Parameters.AddWithValue("KharidarEconomicNO", reader["ShomarehEghtesadi"]);
					command2.Parameters.AddWithValue("KharidarNationalCode", reader["CodeMeli"]);
					command2.Parameters.AddWithValue("HCKharidarType1Code", reader["NoeKharid"]);
					command2.Parameters.AddWithValue("StateCode", reader["CodeOstan"]);
					command2.Parameters.AddWithValue("CityCode", reader["CodeShahr"]);
					command2.Parameters.AddWithValue("FactorNo", reader["ShomarehSanad"]);
					command2.Parameters.AddWithValue("FactorDate", reader["TarikhShamsi"]);

					command2.ExecuteNonQuery();
				});

				// The view is read a second time only to find out whether it has any row. The
				// Foroush header row is written only when at least one sales detail row exists.
				var isExisting = false;
				var reader1 = session.Session.Connection.ExecuteReader("Select * from dbo.MaliatForooshView Where SanadMaliatID = " + ID);
				while (reader1.Read()) {
					isExisting = true;
				}
				reader1.Dispose();
				if (isExisting) {
					// Reloads this document by ID in the export session to read Fasl and Sal;
					// First throws if it isn't stored.
					var sanadMaliat = session.Session.Query<SanadMaliat>().First(sanad => sanad.ID == ID);
					OleDbCommand command = new OleDbCommand("Insert into Foroush ([Code], [HCFaslTypeCode], [HCYearCode]) values (?,?,?)", oleDbConnection);
					// Code is the document ID as text; quarter and year are also written as text.
					command.Parameters.AddWithValue("Code", sanadMaliat.ID.ToString());
					command.Parameters.AddWithValue("HCFaslTypeCode", sanadMaliat.Fasl.ToString());
					command.Parameters.AddWithValue("HCYearCode", sanadMaliat.Sal.ToString());
					command.ExecuteNonQuery();

				}

				// Purchases follow the sales pattern, with seller columns and two extra fixed
				// columns.
				session.Session.Connection.ExecuteReaderOnEachRow("Select * from dbo.MaliatKharidView Where SanadMaliatID = " + ID, reader => {
					OleDbCommand command2 = new OleDbCommand("Insert into Kharid_Detail ([Radif], [KalaKhadamatName], [BargashtType], [Price], [MaliatArzeshAfzoodeh], [AvarezArzeshAfzoodeh], [SayerAvarez], [TakhfifPrice], [HCForoushandeTypeCode], [ForoushandePostCode], [ForoushandePerCityCode], [ForoushandeTell], [ForoushandeAddress], [ForoushandeName], [ForoushandeLastNameSherkatName], [ForoushandeEconomicNO], [ForoushandeNationalCode], [HCForoushandeType1Code], [StateCode], [CityCode], [FactorNo], [FactorDate], [VajhType], [SarFaslType]) values (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)", oleDbConnection);
					command2.Parameters.AddWithValue("Radif", reader["Radif"].ToString());
					command2.Parameters.AddWithValue("KalaKhadamatName", reader["Onvan"].ToString());
					command2.Parameters.AddWithValue("BargashtType", reader["Bargashti"]);
					command2.Parameters.AddWithValue("Price", Convert.ToUInt64(reader["MablaghGozaresh"]));
					command2.Parameters.AddWithValue("MaliatArzeshAfzoodeh", Convert.ToUInt64(reader["JamMaliat"]));
					command2.Parameters.AddWithValue("AvarezArzeshAfzoodeh", Convert.ToUInt64(reader["JamAvarez"]));
					command2.Parameters.AddWithValue("SayerAvarez", 0);
					command2.Parameters.AddWithValue("TakhfifPrice", Convert.ToUInt64(reader["MablaghTakhfif"]));
					command2.Parameters.AddWithValue("HCForoushandeTypeCode", reader["NoeForooshandeh"]);
					command2.Parameters.AddWithValue("ForoushandePostCode", reader["CodePosti"]);
					command2.Parameters.AddWithValue("ForoushandePerCityCode", reader["PishCodeShahrestan"]);
					command2.Parameters.AddWithValue("ForoushandeTell", reader["Telephone"]);
					command2.Parameters.AddWithValue("ForoushandeAddress", reader["Adress"]);
					command2.Parameters.AddWithValue("ForoushandeName", reader["Nam"]);
					// DBNull.ToString() gives "", so an empty or missing name is written as ""
					// instead of DBNull; any other value passes unchanged.
					command2.Parameters.AddWithValue("ForoushandeLastNameSherkatName", reader["NamSherkatNamKhanevadegi"].ToString() == "" ? "" : reader["NamSherkatNamKhanevadegi"]);
					command2.Parameters.AddWithValue("ForoushandeEconomicNO", reader["ShomarehEghtesadi"]);
					command2.Parameters.AddWithValue("ForoushandeNationalCode", reader["CodeMeli"]);
					// The seller's type code comes from the view's NoeMaliatKharidar column.
					command2.Parameters.AddWithValue("HCForoushandeType1Code", reader["NoeMaliatKharidar"]);
					command2.Parameters.AddWithValue("StateCode", reader["CodeOstan"]);
					command2.Parameters.AddWithValue("CityCode", reader["CodeShahr"]);
					command2.Parameters.AddWithValue("FactorNo", reader["ShomarehSanad"]);
					command2.Parameters.AddWithValue("FactorDate", reader["TarikhShamsi"]);
					// VajhType and SarFaslType get the same constants on every purchase row.
					command2.Parameters.AddWithValue("VajhType", 1);
					command2.Parameters.AddWithValue("SarFaslType", 5);


					command2.ExecuteNonQuery();
				});

				var isExisting2 = false;
				var reader2 = session.Session.Connection.ExecuteReader("Select * from dbo.MaliatKharidView Where SanadMaliatID = " + ID);
				while (reader2.Read()) {
					isExisting2 = true;
				}
				reader2.Dispose();
				if (isExisting2) {
					var sanadMaliat = session.Session.Query<SanadMaliat>().First(sanad => sanad.ID == ID);
					OleDbCommand command = new OleDbCommand("Insert into Kharid ([Code], [HCFaslTypeCode], [HCYearCode]) values (?,?,?)", oleDbConnection);
					command.Parameters.AddWithValue("Code", sanadMaliat.ID.ToString());
					command.Parameters.AddWithValue("HCFaslTypeCode", sanadMaliat.Fasl.ToString());
					command.Parameters.AddWithValue("HCYearCode", sanadMaliat.Sal.ToString());
					command.ExecuteNonQuery();
				}

				// Loads every VahedSenfi and takes the first; it throws when there are none.
				var VahedSenfi = session.Session.Query<VahedSenfi>().ToList().First();
				OleDbCommand command3 = new OleDbCommand("Insert into Moshakhasat ([companyNameField], [oldEconomicNoField], [newEconomicNoField], [nationalCodeField], [taxPayerTypeField], [postalCodeField], [telCodeField], [telNoField], [faxNoField], [registrationNoField], [Address], [ShahrCode], [EdareKolCode], [UserName], [SabteNam], [MoadyName], [Tabeiat]) values (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)", oleDbConnection);
				command3.Parameters.AddWithValue("companyNameField", VahedSenfi.Nam);
				// "?? """ writes empty text for null values; fields without it (Nam, NoeSherkat,
				// ShomarehSabt, CodeRahgiri, NamMoadi) are passed as they are.
				command3.Parameters.AddWithValue("oldEconomicNoField", (VahedSenfi.CodeEghtesadiGhadim ?? ""));
				command3.Parameters.AddWithValue("newEconomicNoField", "");
				command3.Parameters.AddWithValue("nationalCodeField", (VahedSenfi.CodeMelli ?? ""));
				command3.Parameters.AddWithValue("taxPayerTypeField", VahedSenfi.NoeSherkat);
				command3.Parameters.AddWithValue("postalCodeField", (VahedSenfi.CodePosti ?? ""));
				command3.Parameters.AddWithValue("telCodeField", (VahedSenfi.PishShomarehTelephone ?? ""));
				command3.Parameters.AddWithValue("telNoField", (VahedSenfi.Telephone ?? ""));
				command3.Parameters.AddWithValue("faxNoField", (VahedSenfi.Doornegar ?? ""));
				command3.Parameters.AddWithValue("registrationNoField", VahedSenfi.ShomarehSabt);
				command3.Parameters.AddWithValue("Address", (VahedSenfi.Address ?? ""));
				// Shahr and EdarehKolOmoorMaliati are dereferenced, so a store without them throws
				// here; ValidateBeforeSaveAccess flags their IDs when they are 0 or null.
				command3.Parameters.AddWithValue("ShahrCode", VahedSenfi.Shahr.CodeVezaratDaraei);

				command3.Parameters.AddWithValue("EdareKolCode", VahedSenfi.EdarehKolOmoorMaliati.Code);

				command3.Parameters.AddWithValue("UserName", VahedSenfi.CodeRahgiri);

				// Shifts the stored enum value down by one, so 1 is written as 0; .Value throws
				// when it is unset.
				command3.Parameters.AddWithValue("SabteNam", VahedSenfi.VazeyatSabtNamCodeEghtesadi.Value - 1);
				command3.Parameters.AddWithValue("MoadyName", VahedSenfi.NamMoadi);
				// Irani is written as 0 and any other nationality as 1.
				command3.Parameters.AddWithValue("Tabeiat", VahedSenfi.Tabeiat.Value == Tabeiat.Irani ? 0 : 1);

				command3.ExecuteNonQuery();

				oleDbConnection.Close();
			}
		}
		/// <summary>
		/// Returns true only when the given document is the last one in
		/// ForooshgahContext.SanadMaliat (highest ID); null gives false. First() throws when no document exists.
		/// </summary>
		public static bool DeleteAvailable(SanadMaliat sanadMaliat) {
			var LastSanadMaliat = ForooshgahContext.SanadMaliat.OrderByDescending(sanad => sanad.ID).First();
			if (sanadMaliat != null)
				if (LastSanadMaliat.ID == sanadMaliat.ID)
					return true;
			return false;
		}
		/// <summary>
		/// Each Validate_* call sets or clears one property error, so running this again replaces
		/// earlier results. SingleOrDefault throws when there is more than one store record, and a
		/// null record throws on the next line.
		/// </summary>
		public virtual string ValidateBeforeSaveAccess() {
			var vahedSenfi = ForooshgahContext.VahedSenfi.SingleOrDefault();
			Validate_String("CodeEghtesadiJadid", vahedSenfi.CodeEghtesadiJadid, vahedSenfi);
			Validate_String("CodeMelli", vahedSenfi.CodeMelli, vahedSenfi);
			Validate_Enum("NoeSherkat", vahedSenfi.NoeSherkat, vahedSenfi);
			Validate_String("CodePosti", vahedSenfi.CodePosti, vahedSenfi);
			Validate_String("Telephone", vahedSenfi.Telephone, vahedSenfi);
			Validate_String("ShomarehSabt", vahedSenfi.ShomarehSabt, vahedSenfi);
			Validate_String("Address", vahedSenfi.Address, vahedSenfi);
			Validate_Integer("ShahrID", vahedSenfi.ShahrID, vahedSenfi);
			Validate_Integer("EdarehKolOmoorMaliatiID", vahedSenfi.EdarehKolOmoorMaliatiID, vahedSenfi);
			Validate_String("CodeRahgiri", vahedSenfi.CodeRahgiri, vahedSenfi);
			Validate_Enum("VazeyatSabtNamCodeEghtesadi", vahedSenfi.VazeyatSabtNamCodeEghtesadi, vahedSenfi);
			Validate_String("NamMoadi", vahedSenfi.NamMoadi, vahedSenfi);
			Validate_Enum("Tabeiat", vahedSenfi.Tabeiat, vahedSenfi);
			// The store block is added only when the store record has errors.
			var result = "";
			if (vahedSenfi.AllErrors.Trim() != "")
				result = "فروشگاه: \r\n" + vahedSenfi.AllErrors;
			TarafHesabBirooni tarafHesabBirooni = null;
			// Holds the ID of the last counterparty checked. Checks are skipped only while
			// consecutive rows share a party: rows for A, A, B, A check A, B, A, so A's errors can
			// appear twice.
			var TarafHesabID = 0;
			Asnad.ToList().ForEach(radifSanadMaliat => {
				TarafHesab TarafHesab = null;
				// Sale types take the customer (Moshtari), purchase types take the supplier
				// (TaminKonandeh); any other type leaves TarafHesab null, and reading its ID
				// throws.
				var factor = (Sanad) (radifSanadMaliat.Factor);
				if (factor.Type == "FactorForoosh" || factor.Type == "BargashtAzForoosh")
					TarafHesab = ((SanadForoosh) (object) factor).Moshtari;
				else if (factor.Type == "FactorKharid" || factor.Type == "OdatKharid")
					TarafHesab = ((SanadKharid) (object) factor).TaminKonandeh;
				if (TarafHesabID != TarafHesab.ID) {
					TarafHesabID = TarafHesab.ID;
					// A party with no TarafHesabBirooni match gives null, which throws on the next
					// line.
					tarafHesabBirooni = ForooshgahContext.TarafHesabBirooni.FirstOrDefault(birooni => birooni.ID == TarafHesab.ID);
					Validate_String("Adress", tarafHesabBirooni.Adress, tarafHesabBirooni);
					// An economic number is required only for ShakhsHoghooghi parties, and a city
					// only for parties that are not IsMotefaregheh.
					if (tarafHesabBirooni is ShakhsHoghooghi)
						Validate_String("ShomarehEghtesadi", ((ShakhsHoghooghi) (object) tarafHesabBirooni).ShomarehEghtesadi, tarafHesabBirooni);
					Validate_Enum("NoeMaliat", tarafHesabBirooni.NoeMaliat, tarafHesabBirooni);
					if (!tarafHesabBirooni.IsMotefaregheh)
						Validate_Integer("Shahr", tarafHesabBirooni.ShahrID, tarafHesabBirooni);
					// Each failing party adds a separator line, its name and family name, then its
					// error text.
					if (tarafHesabBirooni.AllErrors.Trim() != "")
						result += "\r\n***********************************\r\nطرف حساب:" + tarafHesabBirooni.Nam + " " + tarafHesabBirooni.NamKhanevadegi + "\r\n" + tarafHesabBirooni.AllErrors;
				}
			});
			return result;
		}
		/// <summary>
		/// Null or empty text gets "Required" and anything else clears the error, so whitespace
		/// passes.
		/// </summary>
		protected static void Validate_String(string propertyName, string value, EntityObject entity) {
			if (string.IsNullOrEmpty(value))
				entity.SetPropertyError(propertyName, "Required");
			else
				entity.SetPropertyError(propertyName, null);
		}

		/// <summary>
		/// Only null fails; any enum value, zero included, counts as present.
		/// </summary>
		protected static void Validate_Enum(string propertyName, object value, EntityObject entity) {
			if (value == null)
				entity.SetPropertyError(propertyName, "Required");
			else
				entity.SetPropertyError(propertyName, null);
		}
		/// <summary>
		/// Both null and 0 count as missing, since 0 is the unset value of an ID.
		/// </summary>
		protected static void Validate_Integer(string propertyName, int? value, EntityObject entity) {
			if (value == null || value == 0)
				entity.SetPropertyError(propertyName, "Required");
			else
				entity.SetPropertyError(propertyName, null);
		}
		/// <summary>
		/// Clears SanadMaliatID on every Sanad that points here, in its own session, before
		/// deleting, so no Sanad is left pointing at the removed document.
		/// </summary>
		public virtual void DeleteSanadMaliat() {
			using (SessionHandler session = new SessionHandler())
				session.Session.Execute("UPDATE dbo.Sanad SET SanadMaliatID = NULL WHERE SanadMaliatID = " + ID);
			this.Delete();
		}

		[EntityPropertyInfo(Name = "TarikhShoro")]
		public virtual DateTime? TarikhShoro {
			get {
				return _TarikhShoro;
			}
			// The old value is boxed before assignment so OnPropertyChanged gets both values; the
			// same pattern is used for Sal and Fasl.
			set {
				object oldValue = _TarikhShoro;
				_TarikhShoro = value;
				OnPropertyChanged("TarikhShoro", oldValue, value);
			}
		}

		[EntityPropertyInfo(Name = "Sal")]
		public virtual int Sal {
			get {
				return _Sal;
			}
			set {
				object oldValue = _Sal;
				_Sal = value;
				OnPropertyChanged("Sal", oldValue, value);
			}
		}

		[EntityPropertyInfo(Name = "Fasl")]
		public virtual int Fasl {
			get {
				return _Fasl;
			}
			set {
				object oldValue = _Fasl;
				_Fasl = value;
				OnPropertyChanged("Fasl", oldValue, value);
			}
		}

		/// <summary>
		/// Persisted rows mapped through the SanadMaliatID key as parent and child; code should add
		/// and remove through Asnad so change handling runs.
		/// </summary>
		[EntityPropertyInfo(Name = "Asnad", KeyColumns = "SanadMaliatID", ParentChildRelation = true)]
		public virtual IList<RadifSanadMaliat> PersistentAsnad {
			get {
				return _PersistentAsnad;
			}
			set {
				_PersistentAsnad = value;
			}
		}

		/// <summary>
		/// On first access wraps PersistentAsnad with ToEList(true) and subscribes AsnadChanged
		/// once.
		/// </summary>
		public virtual EList<RadifSanadMaliat> Asnad {
			get {
				if (_Asnad == null) {
					_Asnad = PersistentAsnad.ToEList(true);
					_Asnad.ListChanged += AsnadChanged;
				}
				return _Asnad;
			}
			set {
				// Replacement is allowed only before the list is first built; after that it
				// throws, so the AsnadChanged subscription stays on one list.
				if (_Asnad != null)
					throw new ApplicationException("This property isn't updatable after initialization");
				_Asnad = value;
				PersistentAsnad = _Asnad.OfType<RadifSanadMaliat>(false);
				_Asnad.ListChanged += AsnadChanged;
				OnCollectionChanged("Asnad", Asnad);
			}
		}

		/// <summary>
		/// Every change raises a collection change. Added rows also get their SanadMaliat reference
		/// set and AfterCreation run; removals get nothing more.
		/// </summary>
		private void AsnadChanged(object sender, ListChangedEventArgs args) {
			OnCollectionChanged("Asnad", Asnad);
			if (args.ListChangedType == ListChangedType.ItemAdded) {
				this.UpdateCollectionReferenceToParent<RadifSanadMaliat>(Asnad, args.NewIndex, "SanadMaliat");
				Asnad[args.NewIndex].AfterCreation();
			}
		}

		/// <summary>
		/// The availability flags treat a null date, a 0 year or quarter, and an empty Asnad as
		/// unset; reading AsnadAvailable builds Asnad if needed.
		/// </summary>
		public virtual bool TarikhShoroAvailable {
			get {
				return TarikhShoro.HasValue;
			}
		}

		public virtual bool SalAvailable {
			get {
				return Sal != 0;
			}
		}

		public virtual bool FaslAvailable {
			get {
				return Fasl != 0;
			}
		}

		public virtual bool AsnadAvailable {
			get {
				return Asnad.Count > 0;
			}
		}
	}
}
