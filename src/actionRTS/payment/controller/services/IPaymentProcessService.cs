/*
 * Declares payment state: account and shop-dialog flags, the bought package, a package list, and
 * lookup by id.
 */
using Core.Payment;

namespace com.elroria.actionRTS.payment.controller.services
{
	public interface IPaymentProcessService
	{
		bool HasValidAccount
		{
			get;
			set;
		}

		bool IsOpeningShopDialog
		{
			get;
			set;
		}

		IGamePaymentPackage BoughtPackage
		{
			get;
			set;
		}

		/// <summary>
		/// Write-only, so callers read packages back through GetPackageById.
		/// </summary>
		IGamePaymentPackage[] Packages
		{
			set;
		}

		IGamePaymentPackage GetPackageById(string packageId);
	}
}
