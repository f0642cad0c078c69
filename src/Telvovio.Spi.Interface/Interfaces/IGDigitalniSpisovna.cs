/*
 * Declares the exchange with an external store whose items are identified by idExtSpi. SIP content
 * goes in from FTP names, from a single stream, or through a DESA start/end pair. The calls read
 * and update external state and ids per ixp, return content as streams, import code lists and a
 * plan, and keep a transaction-log package tied to a parent package. DESA users, roles and
 * locations are managed here as well.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Telvovio.General;
using Telvovio.Wfl.Interface;

namespace Telvovio.Spi.Interface
{
	/// <summary>Digitální spisovna: ukládání SIP, stavy v externím archivu, transakční log a napojení na DESA.</summary>
	public interface IGDigitalniSpisovna
	{
		void AktualizujStavSIPVDigitSpi(GString ixp, GString ixbSip, GString idExtSpi);
		void UlozDoDigitSpiZFTP(string[] sipNames);
		GString UlozDoDigitSpiJednotlive(GString sipName, Stream sipStream);
		GString StahnoutZDigitSpi(GString ixbSip, GString idExtSpi);
		/// <summary>
		/// idExtSpi is ref, so it can carry a value in and a different one out alongside the
		/// returned SpicinbEnum.
		/// </summary>
		SpicinbEnum GetStavSIPVDigitSpi(GString ixbSip, ref GString idExtSpi);
		GString ImportSpisPlanuDoDigitSpi(GString spPlan, Stream file);
		void UpdateStavExt(GString ixp, SpicsexEnum typ);
		void UpdateIdExt(GString ixp, GString idExt);
		/// <summary>
		/// Combines the effects of UpdateStavExt and UpdateIdExt in one call.
		/// </summary>
		void UpdateStavExtAIdExt(GString ixp, SpicsexEnum typ, GString idExt);
		void UlozTransakcniLog(GString ixsZup);
		GString GetPodrizenyBalik(GString ixsZupNad);
		GString GetPodrizenyBalikTransLogu(GString ixsZupNad);
		void CreateBalikTransLogu(GString ixsZup, GString ixb);
		GString GetIxbTransLogu(GString ixsZup, out GString ixsZupTransLog);
		/// <summary>
		/// Problems come back through out string errors. uploadZaKazdouCenu exists only on this
		/// variant, not on ImportExternalCiselniku_DESA.
		/// </summary>
		void ImportCiselniku_DESA(Stream file, bool uploadZaKazdouCenu, out string errors);
		void ImportExternalCiselniku_DESA(Stream file, out string errors);
		/// <summary>
		/// Returns a string, the same type that EndUlozeniDoDigitSpi_DESA takes as idExtSpi.
		/// </summary>
		string StartUlozeniDoDigitSpi_DESA(GString ixp, Stream sip);
		void EndUlozeniDoDigitSpi_DESA(string idExtSpi);
		void AktualizujStavSIPVDigitSpi_DESA(GString ixp, GString idExtSpi, out string desaKod);
		void UpdateStavExt_DESA(DateTime odData);
		void UpdateStavArchivace_DESA();
		Stream ZapujciDIPZDigitSpi_DESA(string idExtSpi);
		void SetupUser_DESA(GDesaUsersSeznamDto user);
		void SetUserRoles_DESA(GString login, List<GString> role);
		void SetUserLocations_DESA(GString login, List<GString> locations);
		void DeleteUser_DESA(GDesaUsersSeznamDto user);
		GDesaUsersDto GetUsers_DESA();
	}
}
