/*
 * Applies the entity limits for the program's licence. Editing company info is handed to the
 * FirstRun dialog. Only the system, client and postal-data modules are limited, and each is
 * counted through its BLL ListCount. Reaching a limit shows a demo-version message.
 */
using System.Windows.Forms;
using JA.Framework.Resources.Exceptions;
using JA.Framework.BLL;
using JA.Framework.Authorizations.Data;
using JA.Framework.Authorizations;
using JA.Framework.Authorizations.Common;
using TestUI.Main.Auth.FirstRun;
using TestUI.DTO;

namespace TestUI.Main.Auth
{
	/// <summary>
	/// Resumen de descripción de LicenceControllerEntityLimiter.
	/// </summary>
	public class LicenceControllerEntityLimiter : AbstractLicenceControllerEntityLimiter
	{
		public LicenceControllerEntityLimiter()
			: base()
		{
		}

		public LicenceControllerEntityLimiter(int entityMaxCount)
			: base(entityMaxCount)
		{
		}

		protected override bool EditCompanyInfo(ICompanyInfo companyInfo)
		{
			if(companyInfo == null)
			{ throw new InvalidNullParameterException("companyInfo"); }

			FirstRun.FirstRun firstRun = 
				new TestUI.Main.Auth.FirstRun.FirstRun();
			return firstRun.FillCompanyInfo(companyInfo);
		}

		protected override bool IsEntityCountLimitedIn(IModule module)
		{
			if(module == null)
			{ throw new InvalidNullParameterException("module"); }

			// These three module ids are the same set that GetEntityCountOf maps to a BLL, so
			// every limited module can be counted.
			if(module.Id == SysModulos.ID_SYSTEM)
				return true;
			if(module.Id == SysModulos.ID_CLIENTES)
				return true;
			if(module.Id == SysModulos.ID_DATOSPOSTALES)
				return true;
			return false;
		}

		protected override int GetEntityCountOf(IModule module)
		{
			if(module == null)
			{ throw new InvalidNullParameterException("module"); }

			IBLLEntity bll;

			if(module.Id == SysModulos.ID_SYSTEM)
				bll = BLLFactory.Instance.GetAssociated(typeof(SysUsuarios));
			else if (module.Id == SysModulos.ID_CLIENTES)
				bll = BLLFactory.Instance.GetAssociated(typeof(TestUI.DTO.Clientes));
			else if (module.Id == SysModulos.ID_DATOSPOSTALES)
				bll = BLLFactory.Instance.GetAssociated(typeof(TestUI.DTO.Direcciones));
			else
				bll = null;
			if(bll != null)
			{return bll.ListCount();}
			// Any other module has no BLL, so -1 is returned instead of a count.
			return -1;
		}

		protected override void EntityMaxCountReached(IModule module)
		{
			MessageBox.Show("La versión DEMO no permite más entidades de este tipo",
				Program.APPNAME);
		}
	}
}
