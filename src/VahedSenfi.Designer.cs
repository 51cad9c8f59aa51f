namespace Forooshgah
{
	using System.Text.RegularExpressions;
	using Mercury.Framework;
	
	public partial class VahedSenfi
	{
		public override void CustomValidate()
		{
			base.CustomValidate();
			
			if (ForooshgahContext.OmoomiSettings.SooratHesabElectronicDaraei == true)
			{
				SetPropertyError("CodeEghtesadiJadid", string.IsNullOrEmpty(this.CodeEghtesadiJadid) || this.CodeEghtesadiJadid == "0" ? "Required" : null);
				var _Res_regEx = @"^([A-HKM-PR-TUW-Z1-9]{6})?$"; var _ = this.ShenasehHafezehMaliati ?? string.Empty; var regEx = new Regex(_Res_regEx);
				SetPropertyError("ShenasehHafezehMaliati", !regEx.IsMatch(_) ? "ساختار شناسه حافظه مالیاتی صحیح نیست" : null);
			}
			
		}
	}
}
