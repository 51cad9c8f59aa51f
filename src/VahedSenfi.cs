/*
 * Adds the constructor and a Validate override that checks Nam before base validation.
 */
namespace Forooshgah
{
	using Mercury.Framework;
	
	public partial class VahedSenfi
	{
		public VahedSenfi()
		{
		}
		
		public override void Validate()
		{
			this.Validate_String("Nam", this.Nam);
			
			base.Validate();
		}
	}
}
