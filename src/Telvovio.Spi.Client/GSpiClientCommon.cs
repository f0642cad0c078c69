/*
 * Static helpers for the records-office client. They turn state codes and type enums into icon
 * definitions, tooltips and labels taken from this assembly's resources, and they answer yes/no
 * questions about lending, loss and archiving from state values. The ICO lookup reads the current
 * archive from a process-wide global and resolves its ISU. It then walks up the superior units
 * until one has an ICO, and stores the result in a shared global for later reads. Package details
 * are cached in the user process context under one key, and SIP/DIP packages are written to
 * folders or mailed. Most methods pass GException through and wrap any other exception in a new
 * GException with fixed codes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using Telvovio.Esu.Client;
using Telvovio.Gin.Client;
using Telvovio.General;
using Telvovio.General.ApplicationClient;
using Telvovio.Spi.Interface;
using Telvovio.Ssl.Client;
using Telvovio.Support.Dms;
using Telvovio.Wfl.Client;
using Telvovio.Wfl.Interface;

namespace Telvovio.Spi.Client
{
  /// <summary>
  /// Статические функции
  /// </summary>
  public class GSpiClientCommon
  {
    #region Свойства

    /// <summary>
    /// Логгер
    /// </summary>
    private static readonly IGLogger Log = GLogManager.CurrentClassLogger();

    /// <summary>
    /// Определяет, в какой из сборок мы сейчас находимся
    /// </summary>
    private static Assembly ThisAssembly
    {
      get
      {
        // Every resource lookup in this class passes this assembly, so tooltip and label texts are
        // resolved against this library's resources.
        return typeof(GSpiClientCommon).Assembly;
      }
    }

    #endregion
    #region Методы

    #region Kontroly

    /// <summary>
    /// Vrati pole ixs_zup ze zadanych polozek kontroly metadat.
    /// </summary>
    public static GString[] GetIxsZup(GKontrolaMetadatListDto[] _pole)
    {
      // Copies ixs_zup from each item in input order, so result[i] belongs to _pole[i]. An empty
      // array gives an empty result. A null array, or a null item, fails inside the loop and
      // leaves as a GException with the codes below.
      List<GString> l_oRet = new List<GString>();
      try
      {
        foreach (var item in _pole)
        {
          l_oRet.Add(item.ixs_zup);
        }
      }
      catch (GException) { throw; }
      catch (Exception e) { throw new GException(23100444, 23120054, e); }

      return l_oRet.ToArray();
    }

    #endregion

    #region spi_prehled_baliky

    public static GBaseFilter<GInt16> GetFiltrTypBaliku()
    {
      // Both values use OrEqual, so the filter matches a package type equal to either
      // TypSpisDokument or TypSpisovyDokument.
      return new GBaseFilter<GInt16>(new List<GOperatorValue<GInt16>>
                                      {
                                       new GOperatorValue<GInt16>(OperatorEnum.OrEqual, new GInt16((short)TypBalikyEnum.TypSpisDokument)),
                                       new GOperatorValue<GInt16>(OperatorEnum.OrEqual, new GInt16((short)TypBalikyEnum.TypSpisovyDokument))
                                      }.ToArray()); ;
    }

    #endregion
    #region spi_ulozeni_detail

    public static void ResolveUlozeni(ref GUlozeniDto _ulozeniDto)
    {
      // Each of the seven storage fields that is a null reference or flagged IsNull gets a
      // default: a new GDecimal for numbers, an empty-string GString for text. Fields that already
      // hold a value are left untouched. Only the passed object is changed; the ref parameter is
      // never reassigned. A null DTO is rejected before any field is read.
      if (null == _ulozeniDto)
      {
        throw new GArgumentNullException(23100443);
      }
      if (_ulozeniDto.bm_pos == null || _ulozeniDto.bm_pos.IsNull)
      {
        _ulozeniDto.bm_pos = new GDecimal();
      }
      if (_ulozeniDto.bm == null || _ulozeniDto.bm.IsNull)
      {
        _ulozeniDto.bm = new GDecimal();
      }
      if (_ulozeniDto.kubatura == null || _ulozeniDto.kubatura.IsNull)
      {
        _ulozeniDto.kubatura = new GDecimal();
      }
      if (_ulozeniDto.paprsek == null || _ulozeniDto.paprsek.IsNull)
      {
        _ulozeniDto.paprsek = new GString(string.Empty);
      }
      if (_ulozeniDto.police == null || _ulozeniDto.police.IsNull)
      {
        _ulozeniDto.police = new GString(string.Empty);
      }
      if (_ulozeniDto.umisteni == null || _ulozeniDto.umisteni.IsNull)
      {
        _ulozeniDto.umisteni = new GString(string.Empty);
      }
      if (_ulozeniDto.vaha == null || _ulozeniDto.vaha.IsNull)
      {
        _ulozeniDto.vaha = new GDecimal();
      }
    }

    #endregion
    #region SIP


    /// <summary>
    /// Vytvori pole filteru pro dotaz na UABP
    /// </summary>
    public static GFilter<FilSpitspi>[] CreateFiltersKPrevzetiDlePID(GString ixp, GString ixsSu, GInt16 smazat)
    {
      try
      {
        // ixp and ixsSu are optional and are skipped when null or empty, while smazat is always
        // added. Example: ixp set and ixsSu empty gives two filters, Ixp and Smazat; both empty
        // gives the single Smazat filter.
        List<GFilter<FilSpitspi>> l_oFiltry = new List<GFilter<FilSpitspi>>();

        // tady proste dame vsechny filtry; jestli byl balik jiz vyzvednut bude vyresi db
        if (!ixp.IsNullOrEmpty)
          l_oFiltry.Add(FilSpitspi.Ixp, OperatorEnum.Equal, ixp);
        if (!ixsSu.IsNullOrEmpty)
          l_oFiltry.Add(FilSpitspi.IxsZup, OperatorEnum.Equal, ixsSu);

        l_oFiltry.Add(FilSpitspi.Smazat, OperatorEnum.Equal, smazat);

        return l_oFiltry.ToArray();
      }
      catch (GException) { throw; }
      catch (Exception e) { throw new GException(23100135, 23120054, e); }
    }

    #endregion


    #region Spisovna

    /// <summary>
    /// Aktualni spisovna ulozena v globalni konstante
    /// </summary>
    public static GString AktualniSpisovna
    {
      get
      {
        // A new GWflGlobal is built over GUserProcess.Current on every read and write, so this
        // class keeps no copy of the archive id.
        return new GWflGlobal(GUserProcess.Current).AktualniSpisovna;
      }
      set
      {
        // The archive is stored first because GetIcoByISU reads AktualniSpisovna back and, on
        // success, writes the matching ICO to AktualniIco, keeping the two globals paired. If no
        // ISU or no ICO can be found, the setter throws after the new archive has already been
        // stored. The returned ICO is discarded.
        new GWflGlobal(GUserProcess.Current).AktualniSpisovna = value;
        GetIcoByISU(GUserProcess.Current);
      }
    }

    public static GString AktualniIco
    {
      get
      {
        // Uses the ICO cached in GWflClientCommon. Only when that is empty does it run the full
        // lookup, which also refills the cache, so the next read after a successful lookup is
        // answered from the cache.
        GString l_ret = GWflClientCommon.AktualniIco;
        if (l_ret.IsNullOrEmpty)
          l_ret = GetIcoByISU(GUserProcess.Current);

        return l_ret;
      }
      set
      {
        // Stored as plain text via ToString, so value must not be null.
        GWflClientCommon.AktualniIco = value.ToString();
      }
    }

    #endregion
    #region Ico

    /// <summary>
    /// Zjisti ICO dle ISU (aktualni spisovny, pripadne ISU ze session),
    /// pri nenalezeni hleda ICO u nadrizenych ISU.
    /// </summary>
    public static GString GetIcoByISU(GUserProcess UserProcess)
    {
      try
      {
        // Resolution order: the ISU of the current archive if one is set, else the session ISU;
        // then the ICO of that ISU; then the ICO of the nearest superior unit that has one.
        // Example: no archive set, session ISU without an ICO, and its parent has one: the
        // parent's ICO is cached in AktualniIco and returned.
        GString l_oIxsISU = GString.Null;

				// Kdyz je aktualni spisovna, tak se pouzije ta
        if (!AktualniSpisovna.IsNullOrEmpty)
          l_oIxsISU = new GAkceVeSpisovne(UserProcess).GetIxsIsu(AktualniSpisovna);

        Log.Debug("GetIcoByISU 23100090/1 l_oIxsISU: {0}, Akt.spisovna = {1}", l_oIxsISU, AktualniSpisovna);

        // The session ISU is used both when no archive is set and when the archive's ISU lookup
        // came back empty.
        if (l_oIxsISU.IsNullOrEmpty)
        {
          // Nemuzu zjistit. Takze pouziju Ixs, ktere je v sessione
          // To je v pripade, kdyz uzivatel zrovna pouziuje ji jako isu
          Log.Debug("AktualniIco 23100090/2 SessionInfo.IxsIsu: {0}", UserProcess.SessionInfo.IxsIsu);
          l_oIxsISU = UserProcess.SessionInfo.IxsIsu;
        }

        // When neither source yields an ISU, the method stops with a non-fatal exception before
        // any ICO lookup is made.
        if (l_oIxsISU.IsNullOrEmpty)
        {
          throw new GNonFatalException(23100060, 23120055);
        }

				// A null ICO from GetIco becomes GString.Null. The value then passes through
				// Trimmed before the emptiness checks below.
				GString l_ico = new GDetGinsesu(UserProcess).GetIco(l_oIxsISU) ?? GString.Null;
        l_ico = (l_ico ?? string.Empty).Trimmed;

        //v globalnim parametru pro cteni a predani metod, aby se zbytecne neprodleovala odozva
        if (!l_ico.IsNullOrEmpty)
          AktualniIco = l_ico;
        else
        {
          //zkusime tedy hledat az u nadrazeneho sektoru
          GetIcoNadrizeneho(l_oIxsISU, UserProcess, ref l_ico);
          // GetIcoNadrizeneho writes l_ico only when it finds a non-empty ICO higher up. An
          // unchanged empty value therefore means no superior reached by the walk had one.
          if (!l_ico.IsNullOrEmpty)
            AktualniIco = l_ico;
        }

        Log.Debug("AktualniIco 23100090/3 Ico: {0}", l_ico);

        // An ICO that is still empty after both attempts raises a non-fatal exception, with the
        // ISU passed twice as message arguments. AktualniIco keeps whatever value it had before,
        // because it is only written when an ICO was found.
        if (l_ico.IsNullOrEmpty)
        {
          throw new GNonFatalException(23100085, 23120095, l_oIxsISU.ToString(), l_oIxsISU.ToString());
        }

        return l_ico;
      }
      catch (GException) { throw; }
      catch (Exception e) { throw new GException(23100061, 23120057, e); }
    }

    private static void GetIcoNadrizeneho(GString _ixsISU, GUserProcess UserProces, ref GString _ico)
    {
      // Moves one level up per call. It reads the unit, takes its superior IxsNad and reads that
      // unit, then returns the superior's ICO if set, otherwise it recurses from the superior.
      // Example chain A→B→C where only C has an ICO: call(A) reads B and finds none, call(B) reads
      // C and returns C's ICO. The walk ends without touching _ico when the superior is empty,
      // equals the current unit, or equals the fixed identifier in the condition.
      try
      {
        if (_ixsISU.IsNullOrEmpty)
          throw new GArgumentNullException(23100127);

        // One GDetGinsesu instance per call is reused for both reads, so after the second read its
        // properties describe the superior, not the starting unit.
        GDetGinsesu l_esu = new GDetGinsesu(UserProces);
        // zkusime najit Ico v tomto zarizeni
        l_esu.ReadGinsesuDetail(_ixsISU);

        Log.Debug("GetIcoNadrizeneho 23100124/1 _ixsISU: {0}", _ixsISU);

        // jestlize je nadrazene stejne je ixs jako u zacinajiciho v hiearchii
        if (!l_esu.IxsNad.IsNullOrEmpty && l_esu.IxsNad != _ixsISU && l_esu.IxsNad.ToString().Trim() != "0000SE00000M")
        {
          // The superior id is copied before l_esu is reloaded, so the recursive call uses the id
          // read from the child, whatever the reload puts into l_esu.IxsNad.
          GString l_ixsNad = l_esu.IxsNad;
          l_esu.ReadGinsesuDetail(l_ixsNad);

          Log.Debug("GetIcoNadrizeneho 23100124/2  IxsNad: {0}", l_esu.IxsNad);

          // Only the superior's ICO is tested here. The starting unit's own ICO was already
          // checked by GetIcoByISU before the walk began.
          if (!l_esu.Ico.IsNullOrEmpty)
          {
            Log.Debug("\"GetIcoNadrizeneho 23100124/3 l_esu.Ico: {0}", l_esu.Ico);

            // On a hit, the ICO goes out through _ico and the return unwinds every level of
            // recursion without further reads.
            _ico = l_esu.Ico;
            return;
          }

          // a rekurzivne opet hledame o jeden stupen vyse
          GetIcoNadrizeneho(l_ixsNad, UserProces, ref _ico);
        }
      }
      catch (GException) { throw; }
      catch (Exception e) { throw new GException(23100123, 23120057, e); }
    }

    #endregion

    #region GIconDefinition

    /// <summary>
    /// true = Ikona v podobì "Je souèástí souvisejícího dokumentu/spisu"<br/>
    /// false = Prázdná ikona "Není souèástí souvisejícího dokumentu/spisu"
    /// </summary>
    /// <param name="isSouvisejici">Je souèástí souvisejícího dokumentu / spisu</param>
    public static GIconDefinition GetGIconDefinitionSouvisejici(bool isSouvisejici)
    {
      try
      {
        // Every icon helper in this class follows this pattern: start from IGWflCommon's empty
        // definition and fill ikona and tooltip only for recognised input. Unmatched input
        // therefore yields that empty definition rather than an error.
        GIconDefinition l_icon = IGWflCommon.GetGIconDefinitionEmpty();
        if (isSouvisejici)
        {
          l_icon.ikona = "Wfl/dokumenty_souvisejici";
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120003, true);
        }

        return l_icon;
      }
      catch (GException) { throw; }
      catch (Exception e) { throw new GException(23100136, 23120054, e); }
    }

    /// <summary>Ikona baliku dle stavu ulozeni ve spisovne
    /// </summary>
    /// <param name="stav_sul">stav sul SpicsulEnum.Pridelen => ikona prevzateho baliku / jinak ikona baliku</param>
    public static GIconDefinition GetGIconDefinitionTypPrideleniBaliku(int stav_sul)
    {
      // The raw stav_sul is first mapped to a SpicsulEnum by IGSpiCommon. Any value that maps to
      // something other than Pridelen, unknown codes included, gets the plain package icon.
      GIconDefinition l_icon = IGWflCommon.GetGIconDefinitionEmpty();
      //pokud je balicek prevzaty do archivu, tak modrý, jinak šedý
      if (IGSpiCommon.GetSpicsulByStavSul(stav_sul) == SpicsulEnum.Pridelen)
      {
        l_icon.ikona = "Ssl/balik_prevzato";
        l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120060, true);
      }
      else
      {
        l_icon.ikona = "Ssl/balik";
        l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120006, true);
      }
      return l_icon;
    }

    /// <summary>Ikona pro typ baliku z datoveho radku (sloupec typ_bal_add)
    /// </summary>
    /// <param name="_row">datovy radek se sloupcem typ_bal_add</param>
    public static GIconDefinition GetGIconDefinitionTypBaliky(DataRow _row)
    {
      // Reads typ_bal_add, the column ResolveTypBaliku fills, and lets the enum overload choose
      // the icon.
      return GetGIconDefinitionTypBaliky(GSpiClientCommon.GetTypBalikyEnum(_row));
    }

    public static TypBalikyEnum GetTypBalikyEnum(DataRow _row)
    {
      // Starts at 0, so a blank cell, a DBNull (whose ToString is empty) or non-numeric text gives
      // (TypBalikyEnum)0 via the failed TryParse. A missing column or null row throws. That
      // exception is swallowed, also giving 0, unless IsVyvoj is true, in which case it is
      // rethrown. Example: "20" gives value 20, "" gives 0.
      short l_hodnota = 0;
      try
      {
        short.TryParse(_row["typ_bal_add"].ToString(), out l_hodnota);
      }
      catch (Exception e)
      {
        if (IGWflCommon.IsVyvoj())
          throw e;
      }
      return (TypBalikyEnum)l_hodnota;
    }

    /// <summary>Ziskani profilu </summary>
    public static GSslProfilStruktura GetProfil(GDetSslspid _detailSSL)
    {
      GSslProfilStruktura l_profil = new GSslProfilStruktura();

      l_profil.SpPlan = _detailSSL.SpisPl;
      l_profil.SpZnak = _detailSSL.SpisZnak;
      // The second skartace sign and period take precedence over the first ones when present. The
      // sign counts as absent when empty, the period only when IsNull.
      if (_detailSSL.SkarZnak2.IsNullOrEmpty)
        l_profil.SkartZnak = _detailSSL.SkarZnak;
      else
        l_profil.SkartZnak = _detailSSL.SkarZnak2;
      if (_detailSSL.SkarLhuta2.IsNull)
        l_profil.SkartLhuta = _detailSSL.SkarLhuta;
      else
        l_profil.SkartLhuta = _detailSSL.SkarLhuta2;
      l_profil.RokSkartace = _detailSSL.RokSkartace;

      // True only when RokSpoUda is a non-null reference, not IsNull, and equal to zero. A missing
      // year yields false, not true.
      l_profil.BezSpousteciUdalosti = (null != _detailSSL.RokSpoUda && !_detailSSL.RokSpoUda.IsNull && _detailSSL.RokSpoUda == (short)0);

      Log.Debug("GetProfil: 23100503/1 Ixp: " + _detailSSL.Ixp + ", l_profil.BezSpousteciUdalosti: " + l_profil.BezSpousteciUdalosti);

      return l_profil;
    }

    public static GSslProfilStruktura GetProfilProVkladaniDoBaliku(GString _ixp, GUserProcess UserProcess)
    {
      // Muze se vkladat do baliku? Data pripravime tady
      if (_ixp == null || _ixp.IsNullOrEmpty)
        throw new GArgumentNullException(23100502, "ixp");
      GDetSslspid l_profilDetail = new GDetSslspid(UserProcess);
      // The detail must be read from the database before LzeVlozitDoBaliku is consulted, because
      // that flag comes from the loaded record.
      l_profilDetail.ReadDbData(_ixp);
      // A record that may not go into a package stops here with a non-fatal exception carrying the
      // resource text. Only otherwise is the profile built from the already loaded detail.
      if (!l_profilDetail.LzeVlozitDoBaliku)
        throw new GNonFatalException(GResources.GetResourceText(23120262));

      return GSpiClientCommon.GetProfil(l_profilDetail);
    }


    public static SpicsulEnum GetSpicsulEnum(DataRow _row)
    {
      // Same parsing rules as GetTypBalikyEnum, applied to the stav_sul column: blank or invalid
      // text gives (SpicsulEnum)0, and a thrown error is swallowed unless IsVyvoj is true.
      short l_hodnota = 0;
      try
      {
        short.TryParse(_row["stav_sul"].ToString(), out l_hodnota);
      }
      catch (Exception e)
      {
        if (IGWflCommon.IsVyvoj())
          throw e;
      }
      return (SpicsulEnum)l_hodnota;
    }


    public static void ResolveTypBaliku(ref DataTable _table)
    {
      // A null table is left alone. Otherwise typ_bal_add is added as a short column if missing,
      // and its value is overwritten in every row from kod_tyz and stav_sul through
      // IGSpiCommon.GetTypBaliky. Both source columns must hold integer text, since int.Parse
      // throws on blank or DBNull values and that exception leaves this method unwrapped.
      if (null != _table)
      {
        if (!_table.Columns.Contains("typ_bal_add"))
        {
          _table.Columns.Add("typ_bal_add", typeof(short));
        }
        foreach (DataRow dataRow in _table.Rows)
        {
          dataRow["typ_bal_add"] = (short)IGSpiCommon.GetTypBaliky(int.Parse(dataRow["kod_tyz"].ToString()), int.Parse(dataRow["stav_sul"].ToString()), true);
        }
      }
    }

    /// <summary>Ikona pro typ baliku
    ///  10 = Spis dokument
    ///  20 = Spisový dokument
    ///  30 = SSL (ikona balíky)
    ///  31 = Balík převzatý
    /// </summary>
    public static GIconDefinition GetGIconDefinitionTypBaliky(TypBalikyEnum _typ)
    {
      // TypSSL and BalikPrevzato use the same image and tooltip pairs as
      // GetGIconDefinitionTypPrideleniBaliku, so both paths show a package the same way. Unlisted
      // types give the empty definition.
      GIconDefinition l_icon = IGWflCommon.GetGIconDefinitionEmpty();
      switch (_typ)
      {
        case TypBalikyEnum.TypSpisDokument:
          l_icon.ikona = "Wfl/dokument";
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120004, true);
          break;
        case TypBalikyEnum.TypSpisovyDokument:
          l_icon.ikona = "Wfl/spis";
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120005, true);
          break;
        case TypBalikyEnum.TypSSL:
          l_icon.ikona = "Ssl/balik";
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120006, true);
          break;
				case TypBalikyEnum.BalikPrevzato:
					l_icon.ikona = "Ssl/balik_prevzato";
					l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120060, true);
					break;
			}
      return l_icon;
    }

    public static GIconDefinition GetGIconDefinitionPrepocet(int priznak)
    {
      GIconDefinition l_icon = IGWflCommon.GetGIconDefinitionEmpty();
      // Only the exact value 1 gets the recalculation icon. 0 or any other value returns the empty
      // definition.
      if (priznak == 1)
      {
        l_icon.ikona = "Gin/prepocitat";
        l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120059, true);
      }
      return l_icon;
    }


    /// <summary>Ikona pro typ obsahu v baliku
    ///  1 = SpisDokument
    ///  2 = SpisovyDokument
    ///  3 = BalikSSL
    /// </summary>
    public static GIconDefinition GetGIconDefinitionTypObsahuBaliku(BalikBitmap typ)
    {
      // The three kinds use the same image and text ids as the matching TypBalikyEnum cases.
      // Unlisted BalikBitmap values fall through to the empty definition.
      GIconDefinition l_icon = IGWflCommon.GetGIconDefinitionEmpty();
      switch (typ)
      {
        case BalikBitmap.BalikSSL:
          l_icon.ikona = "Ssl/balik";
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120006, true);
          break;
        case BalikBitmap.SpisDokument:
          l_icon.ikona = "Wfl/dokument";
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120004, true);
          break;
        case BalikBitmap.SpisovyDokument:
          l_icon.ikona = "Wfl/spis";
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120005, true);
          break;
      }
      return l_icon;
    }

    /// <summary>Ikona pro prizn_obj objektu v baliku
    /// 0 = Spis dokument
    /// 1 = Spisový dokument
    /// 2 = Esu u poštovní zásilky
    /// 3 = Balík
    /// 
    /// </summary>
    /// <param name="prizObj">Prizn.obj v tabulce spi_obsah_baliku </param>
    public static GIconDefinition GetGIconDefinitionPrizObj(int prizObj)
    {
      GIconDefinition l_icon = IGWflCommon.GetGIconDefinitionEmpty();
      // Codes 0, 1, 2, 4 and 5, and any unknown code (mapped to NeurcenoTyp), return
      // GWflClientCommon's record-type icons straight away and never touch l_icon. Only code 3
      // builds a package icon here and reaches the final return.
      switch (prizObj)
      {
        case 0:
          return GWflClientCommon.GetGIconDefinitionTypPisemnosti(TypPisemnostiEnum.SpisDokument);
        case 1:
          return GWflClientCommon.GetGIconDefinitionTypPisemnosti(TypPisemnostiEnum.SpisovyDokument);
        case 2:
          return GWflClientCommon.GetGIconDefinitionTypPisemnosti(TypPisemnostiEnum.EsuUPostovniZasilka);
        case 3:
          l_icon.ikona = "Ssl/balik";
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120006, true);
          break;
        case 4:
          return GWflClientCommon.GetGIconDefinitionTypPisemnosti(TypPisemnostiEnum.DosudBezReference);
        case 5:
          return GWflClientCommon.GetGIconDefinitionTypPisemnosti(TypPisemnostiEnum.SpisDokumentNepri);
        default:
          return GWflClientCommon.GetGIconDefinitionTypPisemnosti(TypPisemnostiEnum.NeurcenoTyp);
      }
      return l_icon;
    }

		/// <summary>
		/// Vrati definici ikony pro stav spisu/dokumentu v evidenci výpujček<br/>
		/// </summary>
		/// <param name="prizVyp">Stav spisu/dokumentu v evidenci výpujček</param>
		/// <returns>GIconDefinition</returns> 
		public static GIconDefinition GetGIconDefinitionStavVypujceni(int prizVyp)
		{
			GIconDefinition l_icon = IGWflCommon.GetGIconDefinitionEmpty();
			// The int is cast to SpicvypEnum without a range check. Three borrowed states share
			// one image and tooltip. Anything unmatched gets the undetermined icon with the raw
			// number appended; for example, 99 gives "<text> - 99".
			switch ((SpicvypEnum)prizVyp)
			{
				case SpicvypEnum.SpisDosudVypujcenVraceno:
					l_icon.ikona = "Gin/vraceno";
					l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120025, true);
					break;
				case SpicvypEnum.SpisVypujcen:
				case SpicvypEnum.SpisDosudVypujcenVypujcen:
				case SpicvypEnum.SpisVypujcenPoTerminu:
					l_icon.ikona = "Gin/stav_vypujceno";
					l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120027, true);
					break;
				case SpicvypEnum.SpisStratilem:
					l_icon.ikona = "Gin/stav_ztraceno";
					l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120026, true);
					break;
				case SpicvypEnum.SpisKSchvaleni:
					l_icon.ikona = "Gin/zadost";
					l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120246, true);
					break;
				case SpicvypEnum.SpisSchvalen:
					l_icon.ikona = "Gin/stav_schvaleno";
					l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120247, true);
					break;
				case SpicvypEnum.SpisOznacenZastavene:
					l_icon.ikona = "Gin/stav_zastaveno";
					l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120249, true);
					break;
				case SpicvypEnum.SpisStornovano:
					l_icon.ikona = "Gin/stav_stornovano";
					l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120250, true);
					break;
				default:
					l_icon.ikona = "Gin/stav_overeni_neurceno";
					l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120248, true) + " - " + prizVyp.ToString();
					break;
			}
			return l_icon;
		}

    /// <summary>
    /// Vrati definici ikony pro stav spisu/dokumentu ve skartacním øízení<br/>
    /// </summary>
    /// <param name="prizSkn">Stav spisu/dokumentu ve skartacním øízení</param>
    /// <returns>GIconDefinition</returns>
    public static GIconDefinition GetGIconDefinitionStavSkartRizeni(int prizSkn)
    {
      GIconDefinition l_icon = IGWflCommon.GetGIconDefinitionEmpty();
      SpicsknEnum typ = SpicsknEnum.Nezarazen;
      try
      {
        // A cast from int to an enum accepts any number. Values other than the five
        // ZarazenDoAskNAV cases, Nezarazen among them, leave the empty definition, and its empty
        // tooltip makes the combined state method below append nothing.
        typ = (SpicsknEnum)prizSkn;
      }
      catch (Exception) { }
      switch (typ)
      {
        case SpicsknEnum.ZarazenDoAskNAV_A:
          l_icon.ikona = "Wfl/skartacni_navrh_archivace";
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120117, true);
          break;
        case SpicsknEnum.ZarazenDoAskNAV_S:
          l_icon.ikona = "Wfl/skartacni_navrh_skartace";
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120118, true);
          break;
        case SpicsknEnum.ZarazenDoAskNAV_V:
          l_icon.ikona = "Wfl/skartacni_navrh_volitelne";
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120119, true);
          break;
        case SpicsknEnum.ZarazenDoAskNAV_X:
          l_icon.ikona = "Wfl/skartacni_navrh_vyrazene";
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120120, true);
          break;
        case SpicsknEnum.ZarazenDoAskNAV_D:
          l_icon.ikona = "Wfl/skartacni_navrh_delimitace";
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120121, true);
          break;
      }
      return l_icon;
    }

    /// <summary>
    /// Vrati definici ikony pro priznak vypujceni<br/>
    /// </summary>
    /// <param name="prizVyp">Stav spisu/dokumentu v evidenci výpujček</param>
    /// <returns>GIconDefinition</returns>
    public static GIconDefinition GetGIconDefinitionPriznakVypujceni(int prizVyp)
    {
      GIconDefinition l_icon = IGWflCommon.GetGIconDefinitionEmpty();
      // Three outcomes: 0 sets the "Gin/nic" image with an explicitly empty tooltip;
      // SpisDosudVypujcenVraceno keeps the untouched empty definition; and every other value,
      // unknown codes included, shows as borrowed.
      switch (prizVyp)
      {
        case 0:
          l_icon.ikona = "Gin/nic";
          l_icon.tooltip = "";
          break;
        case (int)SpicvypEnum.SpisDosudVypujcenVraceno:
          break;
        default:
          l_icon.ikona = "Gin/stav_vypujceno";
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120027, true);
          break;
      }
      return l_icon;
    }

    /// <summary>
    /// Vrati definici ikony pro priznak odeslani skartacniho znaku<br/>
    /// </summary>
    /// <param name="_priznak">Priznak odeslani</param>
    /// <returns>GIconDefinition</returns>
    public static GIconDefinition GetGIconDefinitionPriznakSkartZnakOdeslano(int _priznak)
    {
      GIconDefinition l_icon = IGWflCommon.GetGIconDefinitionEmpty();
      // Only flags 2 and 3 produce an icon; other values, 0 included, give the empty definition.
      switch (_priznak)
      {
        case 2 /*SpiodostypEnum.Skartovano*/:
          l_icon.ikona = "Ssl/stav_odeslano";
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120104, true);
          break;
        case 3 /*SpiodostypEnum.Zruseno*/:
          l_icon.ikona = "Gin/vraceno";
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120025, true);
          break;
      }
      return l_icon;
    }

		/// <summary>
		/// Vrati definici ikony pro typ skartacniho rizeni<br/>
		/// </summary>
		/// <param name="typ">Typ skartacniho rizeni (TypSkartacnihoRizeni)</param>
		/// <returns>GIconDefinition</returns> 
		public static GIconDefinition GetGIconDefinitionTypSkartacnihoRizeni(TypSkartacnihoRizeni typ)
		{
			GIconDefinition l_icon = IGWflCommon.GetGIconDefinitionEmpty();
			// VA and VS reuse the V tooltip with " - A" or " - S" appended. MA, MS and MAS share
			// one text with the suffix " - A", " - S" or " - A/S". Zarazen uses a separate
			// archiving-state image rather than a proposal image.
			switch (typ)
			{
				case TypSkartacnihoRizeni.Zarazen:
					l_icon.ikona = "Gin/stav_k_archivaci";
					l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120164, true);
					break;
				case TypSkartacnihoRizeni.A:
					l_icon.ikona = "Wfl/skartacni_navrh_archivace";
					l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120011, true);
					break;
				case TypSkartacnihoRizeni.S:
					l_icon.ikona = "Wfl/skartacni_navrh_skartace";
					l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120012, true);
					break;
				case TypSkartacnihoRizeni.V:
					l_icon.ikona = "Wfl/skartacni_navrh_volitelne";
					l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120013, true);
					break;
				case TypSkartacnihoRizeni.X:
					l_icon.ikona = "Wfl/skartacni_navrh_vyrazene";
					l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120014, true);
					break;
				case TypSkartacnihoRizeni.ZastaveneDSS:
					l_icon.ikona = "Gin/stav_zastaveno";
					l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120198, true);
					break;
				case TypSkartacnihoRizeni.VA:
					l_icon.ikona = "Wfl/skartacni_navrh_volitelne_archivace";
					l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120013, true) + " - A";
					break;
				case TypSkartacnihoRizeni.VS:
					l_icon.ikona = "Wfl/skartacni_navrh_volitelne_skartace";
					l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120013, true) + " - S";
					break;
				case TypSkartacnihoRizeni.D:
					l_icon.ikona = "Wfl/skartacni_navrh_delimitace";
					l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120017, true);
					break;
				case TypSkartacnihoRizeni.MA:
					l_icon.ikona = "Wfl/skartacni_navrh_mimoradna_archivace";
					l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120176, true) + " - A"; ;
					break;
				case TypSkartacnihoRizeni.MS:
					l_icon.ikona = "Wfl/skartacni_navrh_mimoradna_skartace";
					l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120176, true) + " - S"; ;
					break;
				case TypSkartacnihoRizeni.MAS:
					l_icon.ikona = "Wfl/skartacni_navrh_mimoradna_akce";
					l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120176, true) + " - A/S"; ;
					break;
				//TSS
				case TypSkartacnihoRizeni.TSS:
					l_icon.ikona = "Gin/stav_ke_skartaci";
					l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120260, true);
					break;
			}
			return l_icon;
		}

    /// <summary>
    /// Vrati definici ikony pro typ seznamu v mene sul<br/>
    /// </summary>
    /// <param name="_typ">(TypSeznamuNeaktivni</param>
    /// <returns>GIconDefinition</returns>
    public static GIconDefinition GetGIconDefinitionTypSeznamuNeaktivni(TypSeznamuNeaktivni _typ, bool _gin_n23_vedd)
    {
      GIconDefinition l_icon = IGWflCommon.GetGIconDefinitionEmpty();
      // For Stornovano, the _gin_n23_vedd flag swaps in a text looked up without passing this
      // assembly. All other list types ignore the flag, and unlisted values give the empty
      // definition.
      switch (_typ)
      {
        case TypSeznamuNeaktivni.ZarazenDoAsktN:
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120105, true);
          l_icon.ikona = "Ssl/stav_odeslano";
          break;
        case TypSeznamuNeaktivni.Stornovano:
          l_icon.tooltip = _gin_n23_vedd ? GResources.GetResourceText(23920009) : GResources.GetResourceText(ThisAssembly, 23120106, true);
          l_icon.ikona = "Gin/stav_stornovano";
          break;
        case TypSeznamuNeaktivni.Ztraceno:
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120107, true);
          l_icon.ikona = "Gin/stav_ztraceno";
          break;
        case TypSeznamuNeaktivni.Priorizovano:
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120108, true);
          l_icon.ikona = "Wfl/spis_priorizace";
          break;
        case TypSeznamuNeaktivni.TypovyUkon:
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120202, true);
          l_icon.ikona = "Wfl/spis_typovy";
          break;
        case TypSeznamuNeaktivni.TypovyUkonPolozka:
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120203, true);
          l_icon.ikona = "Gin/soucast_v_typovem_spisu";
          break;
        case TypSeznamuNeaktivni.SkartovanoDosud:
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120205, true);
          l_icon.ikona = "Gin/zaznam_vymazat";
          break;
        case TypSeznamuNeaktivni.SkartovanoPriz:
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120204, true);
          l_icon.ikona = "Gin/pripraveno_ke_smazani";
          break;
        case TypSeznamuNeaktivni.PodaniEPodatelna:
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120231, true);
          l_icon.ikona = "Wfl/e_podani_prehled";
          break;
        case TypSeznamuNeaktivni.StornovanoPodaniEDoruceni:
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120232, true);
          l_icon.ikona = "Ssl/zasilka_stornovano";
          break;
        case TypSeznamuNeaktivni.SkartovanoPrijaty:
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120233, true);
          l_icon.ikona = "Gin/stav_skartovano";
          break;
        case TypSeznamuNeaktivni.Predano:
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120234, true);
          l_icon.ikona = "Gin/predat";
          break;
        case TypSeznamuNeaktivni.PreevidovaneDokumenty:
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23920007, true);
          l_icon.ikona = "Wfl/dokument_preevidovano_sed";
          break;
        case TypSeznamuNeaktivni.uzavreno:
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120259, true);
          l_icon.ikona = "Gin/stav_uzavreno";
          break;

      }
      return l_icon;
    }

    /// <summary>
    /// Vrati definici ikony pro stav ulozeni ve spisovne<br/>
    /// </summary>
    /// <param name="_stavSul">stav ulozeni ve spisovne</param>
    /// <returns>GIconDefinition</returns>
    public static GIconDefinition GetGIconDefinitionStavVeSpisovne(SpicsulEnum _stavSul, bool _gin_n23_vedd)
    {
      GIconDefinition l_icon = IGWflCommon.GetGIconDefinitionEmpty();
      // BalikNepripraven and BalikPrevzato share image and tooltip. Archivovano and
      // MimorSkartovanoSpisy share an image but not a tooltip, as do SkartovanoSpisy and
      // MimorSkartovano. Values not listed, NeevidovanoDokumentV for one, give the empty
      // definition.
      switch (_stavSul)
      {
        case SpicsulEnum.Jinde:
          l_icon.ikona = "Gin/nic";
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120077, true);
          break;
        case SpicsulEnum.UlozenoVeSpisovne:
          l_icon.ikona = "Gin/stav_ulozeno";
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120065, true);
          break;
        case SpicsulEnum.Predano:
          l_icon.ikona = "Gin/predani_probiha";
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120076, true);
          break;
        case SpicsulEnum.Ztraceno:
          l_icon.ikona = "Gin/stav_ztraceno";
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120063, true);
          break;
        case SpicsulEnum.Archivovano:
          l_icon.ikona = "Gin/stav_archivovano";
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120064, true);
          break;
        case SpicsulEnum.NaSkartaci:
          l_icon.ikona = "Wfl/skartacni_navrh_skartace";
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120073, true);
          break;
        case SpicsulEnum.SkartovanoSpisy:
          l_icon.ikona = "Gin/stav_skartovano";
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120066, true);
          break;
        case SpicsulEnum.MimorSkartovanoSpisy:
          l_icon.ikona = "Gin/stav_archivovano";
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120075, true);
          break;
        case SpicsulEnum.MimorSkartovano:
          l_icon.ikona = "Gin/stav_skartovano";
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120074, true);
          break;
        case SpicsulEnum.BalikNepripraven:
          l_icon.ikona = "Ssl/balik";
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120067, true);
          break;
        case SpicsulEnum.BalikPrevzato:
          l_icon.ikona = "Ssl/balik";
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120067, true);
          break;
        case SpicsulEnum.PripravenoKExportu:
          l_icon.ikona = "Gin/stav_pripraveno";
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120070, true);
          break;
        case SpicsulEnum.Pridelen:
          l_icon.ikona = "Gin/pridelit";
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120072, true);
          break;
        case SpicsulEnum.NaDelimitaci:
          l_icon.ikona = "Wfl/skartacni_navrh_delimitace";
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120071, true);
          break;
      case SpicsulEnum.Stornovano:
          l_icon.ikona = "Gin/stav_stornovano";
          l_icon.tooltip = _gin_n23_vedd ? GResources.GetResourceText(ThisAssembly, 23120068, true) : GResources.GetResourceText(ThisAssembly, 23120068, true);
          break;
        case SpicsulEnum.Zruseno:
          l_icon.ikona = "Gin/stav_zruseno";
          l_icon.tooltip = GResources.GetResourceText(ThisAssembly, 23120069, true);
          break;
      }
      return l_icon;
    }

    /// <summary>
    /// Vrati definici ikony pro stav ulozeni ve spisovne spisu/dokumentu a ostatni priznaky<br/>
    /// </summary>
    /// <param name="stavSul">stav ulozeni ve spisovne</param>
    /// <param name="prizVyp">Stav spisu/dokumentu v evidenci výpujček</param>
    /// <param name="prizSkn">Stav spisu/dokumentu ve skartacním øízení</param>
    /// <returns>GIconDefinition</returns>
    public static GIconDefinition GetGIconDefinitionStavVeSpisovne(SpicsulEnum stavSul, int prizVyp, int prizSkn, bool _gin_n23_vedd)
    {
      // The image always comes from the archive state; the lending and shredding texts only extend
      // its tooltip. Each is joined by " - " when text is already there. Example: state tooltip
      // T1, lending tooltip T2, prizSkn 0 gives "T1 - T2"; with an empty state tooltip it would be
      // just "T2". A zero flag is skipped without a lookup.
      GIconDefinition l_icon = GetGIconDefinitionStavVeSpisovne(stavSul, _gin_n23_vedd);
      if (prizVyp != 0)
      {
        string l_tooltip = GetGIconDefinitionStavVypujceni(prizVyp).tooltip;
        if (l_tooltip != string.Empty)
          l_icon.tooltip += (l_icon.tooltip != string.Empty ? " - " : "") + l_tooltip;
      }
      if (prizSkn != 0)
      {
        string l_tooltip = GetGIconDefinitionStavSkartRizeni(prizSkn).tooltip;
        if (l_tooltip != string.Empty)
          l_icon.tooltip += (l_icon.tooltip != string.Empty ? " - " : "") + l_tooltip;
      }
      return l_icon;
    }


    /// <summary>
    /// Vrati label pro dlohus skartacniho rizeni <br/>
    /// </summary>
    /// <param name="typ">Typ skartacniho rizeni</param>
    /// <returns>label dlohy</returns>
    public static string GetLabelTypSkartacnihoRizeni(TypSkartacnihoRizeni typ)
    {
      // Starts from a shared prefix text. A, S, V, VA, VS, MAS, MA and MS append a space and their
      // own text, with " - A" or " - S" for the variants. X, D, ZastaveneDSS and TSS replace the
      // prefix entirely. Zarazen returns the prefix alone, and any other value throws
      // GArgumentException.
      string l_text = GResources.GetResourceText(ThisAssembly, 23120195, true);
      switch (typ)
      {
        case TypSkartacnihoRizeni.A:
          l_text += " " + GResources.GetResourceText(ThisAssembly, 23120045, true);
          break;
        case TypSkartacnihoRizeni.S:
          l_text += " " + GResources.GetResourceText(ThisAssembly, 23120046, true);
          break;
        case TypSkartacnihoRizeni.V:
          l_text += " " + GResources.GetResourceText(ThisAssembly, 23120047, true);
          break;
        case TypSkartacnihoRizeni.X:
          l_text = GResources.GetResourceText(ThisAssembly, 23120048, true);
          break;
        case TypSkartacnihoRizeni.VA:
          l_text += " " + GResources.GetResourceText(ThisAssembly, 23120047, true) + " - A";
          break;
        case TypSkartacnihoRizeni.VS:
          l_text += " " + GResources.GetResourceText(ThisAssembly, 23120047, true) + " - S";
          break;
        case TypSkartacnihoRizeni.MAS:
          l_text += " " + GResources.GetResourceText(ThisAssembly, 23120112, true);
          break;
        case TypSkartacnihoRizeni.MA:
          l_text += " " + GResources.GetResourceText(ThisAssembly, 23120112, true) + " - A";
          break;
        case TypSkartacnihoRizeni.MS:
          l_text += " " + GResources.GetResourceText(ThisAssembly, 23120112, true) + " - S";
          break;
        case TypSkartacnihoRizeni.D:
          l_text = GResources.GetResourceText(ThisAssembly, 23120227, true);
          break;
        case TypSkartacnihoRizeni.ZastaveneDSS:
          l_text = GResources.GetResourceText(ThisAssembly, 23120225, true);
          break;
        case TypSkartacnihoRizeni.TSS:
          l_text = GResources.GetResourceText(ThisAssembly, 23120261, true);
          break;
        case TypSkartacnihoRizeni.Zarazen:
          break;
        default:
          throw new GArgumentException(23100466, "TypSkartacnihoRizeni" + typ.ToString());
      }
      return l_text;
    }


    public static string GetLabel(TypSkartacnihoDokladu typ)
    {
      // Only the three proposal kinds have labels; NavrhV uses the same text id as the prefix in
      // GetLabelTypSkartacnihoRizeni.
      switch (typ)
      {
        case TypSkartacnihoDokladu.NavrhV:
          return GResources.GetResourceText(ThisAssembly, 23120195, true);
        case TypSkartacnihoDokladu.NavrhA:
          return GResources.GetResourceText(ThisAssembly, 23120197, true);
        case TypSkartacnihoDokladu.NavrhS:
          return GResources.GetResourceText(ThisAssembly, 23120196, true);
      }
      // Reached only for document types outside the three cases above.
      throw new GNonFatalException("ERROR 23100446");
    }

    public static string GetLabel(TypSeznamuProDigitalniSpisovnu typ)
    {
      // The three ExportDokonci variants share a base text, and the two detailed ones add a second
      // text after " - ". Any unlisted value leaves the switch and throws the same non-fatal
      // exception as the other overload.
      switch (typ)
      {
        case TypSeznamuProDigitalniSpisovnu.PozadovanyExport:
          return GResources.GetResourceText(ThisAssembly, 23120206, true);
        case TypSeznamuProDigitalniSpisovnu.Preneseno:
          return GResources.GetResourceText(ThisAssembly, 23120207, true);
        case TypSeznamuProDigitalniSpisovnu.PreneseniDokonceno:
          return GResources.GetResourceText(ThisAssembly, 23120208, true);
        case TypSeznamuProDigitalniSpisovnu.PreneseniPreruseno:
          return GResources.GetResourceText(ThisAssembly, 23120209, true);
        case TypSeznamuProDigitalniSpisovnu.Storno:
          return GResources.GetResourceText(ThisAssembly, 23120210, true);
        case TypSeznamuProDigitalniSpisovnu.ExportDokonci:
          return GResources.GetResourceText(ThisAssembly, 23120211, true);
        case TypSeznamuProDigitalniSpisovnu.ExportDokonciPrise:
          return GResources.GetResourceText(ThisAssembly, 23120211, true) + " - " + GResources.GetResourceText(ThisAssembly, 23120212, true);
        case TypSeznamuProDigitalniSpisovnu.ExportDokonciDosud:
          return GResources.GetResourceText(ThisAssembly, 23120211, true) + " - " + GResources.GetResourceText(ThisAssembly, 23120213, true);
      }
      throw new GNonFatalException("ERROR 23100446");
    }


    public static TypSkartacnihoRizeni GetTypSkartacnihoRizeniBySkartZnak(string _skartZnak)
    {
      // Case and surrounding spaces are ignored, so " va " becomes "VA" and maps to VA. An empty
      // or all-space sign means Zarazen. MA, MAS and ZastaveneDSS are never returned, any other
      // text throws GArgumentException, and a null sign cannot be passed because ToUpper is called
      // on it.
      _skartZnak = _skartZnak.ToUpper().Trim();
      switch (_skartZnak)
      {
        case "":
          return TypSkartacnihoRizeni.Zarazen;
        case "A":
          return TypSkartacnihoRizeni.A;
        case "S":
          return TypSkartacnihoRizeni.S;
        case "VA":
          return TypSkartacnihoRizeni.VA;
        case "VS":
          return TypSkartacnihoRizeni.VS;
        case "V":
          return TypSkartacnihoRizeni.V;
        case "D":
          return TypSkartacnihoRizeni.D;
        case "X":
          return TypSkartacnihoRizeni.X;
        case "MS":
          return TypSkartacnihoRizeni.MS;
        case "TSS":
          return TypSkartacnihoRizeni.TSS;
      }
      throw new GArgumentException(23100181);
    }

    public static string GetTextTypSkartacnihoRizeni(TypSkartacnihoRizeni typ)
    {
      // Types without a case, including Zarazen, MA, MAS, ZastaveneDSS and TSS, return the literal
      // "???". MS shares S's text.
      string l_text = "???";
      switch (typ)
      {
        case TypSkartacnihoRizeni.A:
          l_text = GResources.GetResourceText(ThisAssembly, 23120018, true);
          break;
        case TypSkartacnihoRizeni.S:
        case TypSkartacnihoRizeni.MS:
          l_text = GResources.GetResourceText(ThisAssembly, 23120019, true);
          break;
        case TypSkartacnihoRizeni.V:
          l_text = GResources.GetResourceText(ThisAssembly, 23120020, true);
          break;
        case TypSkartacnihoRizeni.X:
          l_text = GResources.GetResourceText(ThisAssembly, 23120021, true);
          break;
        case TypSkartacnihoRizeni.VA:
          l_text = GResources.GetResourceText(ThisAssembly, 23120021, true);
          break;
        case TypSkartacnihoRizeni.VS:
          l_text = GResources.GetResourceText(ThisAssembly, 23120022, true);
          break;
        case TypSkartacnihoRizeni.D:
          l_text = GResources.GetResourceText(ThisAssembly, 23120021, true);
          break;
      }
      return l_text;
    }

    #endregion

    #region Detail baliku

    public static GDetailBaliku GetDetailBaliku(GString ixsZup, GUserProcess UserProcess)
    {
      try
      {
        // The context holds at most one package detail, under group "Telvovio_Spi_Client" and key
        // "DetailBaliku". A hit requires the same ixsZup. Otherwise the detail is read anew and
        // replaces the stored one, so alternating between two packages rereads each time.
        GDetailBaliku l_detail = (GDetailBaliku)UserProcess.Context.GetParam("Telvovio_Spi_Client", "DetailBaliku");
        if (null != l_detail)
        {
          if (ixsZup == l_detail.IxsZup)
          {
            return l_detail;
          }
        }
        l_detail = new GDetailBaliku(UserProcess);
        l_detail.ReadDetailBaliku(ixsZup);

        // The group is registered before the parameter is stored into it; SetDetailBaliku uses the
        // same group and key, so both methods share one cache slot.
        UserProcess.Context.AddGroup("Telvovio_Spi_Client");
        UserProcess.Context.SetAddParam("Telvovio_Spi_Client", "DetailBaliku", l_detail);
        return l_detail;
      }
      catch (GException) { throw; }
      catch (Exception e) { throw new GException(23100137, 23120242, e); }
    }

    public static GDetailBaliku SetDetailBaliku(GString ixsZup, GUserProcess UserProcess)
    {
      try
      {
        // Always reads from the source and overwrites the cached entry, so a later GetDetailBaliku
        // with the same ixsZup returns this fresh detail.
        GDetailBaliku l_detail = new GDetailBaliku(UserProcess);
        l_detail.ReadDetailBaliku(ixsZup);

        UserProcess.Context.AddGroup("Telvovio_Spi_Client");
        UserProcess.Context.SetAddParam("Telvovio_Spi_Client", "DetailBaliku", l_detail);
        return l_detail;
      }
      catch (GException) { throw; }
      catch (Exception e) { throw new GException(23100138, 23120242, e); }
    }

    public static bool ExistujeBalik(GString ixsZup, GUserProcess UserProcess)
    {
      try
      {
        bool jeVeSpisovne;
        // Any exception, GException included, becomes false, so a failed check looks the same as a
        // missing package. The jeVeSpisovne out value is discarded.
        return new GWflSpiCommon(UserProcess).JeBalik(ixsZup, out jeVeSpisovne);
      }
      catch (Exception) { return false; }
    }

    /// <summary>
    /// Kontroluje, jestli je dokument mimoradne skartovan
    /// </summary>
    public static bool MimoradneSkartovano(GInt16 stavSul)
    {
      // A null or IsNull state is rejected with an exception rather than answered false. The raw
      // value is mapped through IGSpiCommon before the comparison.
      if (stavSul == null || stavSul.IsNull)
      {
        throw new GArgumentNullException(23100326);
      }

      return IGSpiCommon.GetSpicsulByStavSul(stavSul.Value) == SpicsulEnum.MimorSkartovano;
    }

    /// <summary>
    /// Kontroluje, jestli byl dokument pøidìlen do spisovny
    /// </summary>
    public static bool PridelenoDoSpisovny(GInt16 stavSul)
    {
      // Same shape as MimoradneSkartovano, but it tests for the Pridelen state.
      if (stavSul == null || stavSul.IsNull)
      {
        throw new GArgumentNullException(23100327);
      }

      return IGSpiCommon.GetSpicsulByStavSul(stavSul.Value) == SpicsulEnum.Pridelen;
    }


    /// <summary>
    /// Kontroluje, jestli byl dokument archivovan
    /// </summary>
    public static bool Archivovano(int stavSul)
    {
      // Both ordinary archiving and MimorSkartovanoSpisy count as archived. The plain int has no
      // null case to reject.
      SpicsulEnum j = IGSpiCommon.GetSpicsulByStavSul(stavSul);
      if (j == SpicsulEnum.Archivovano || j == SpicsulEnum.MimorSkartovanoSpisy)
      {
        return true;
      }
      return false;
    }

    public static bool LzeVypujcitZeSpisovny(GInt16 stavSul, GInt16 prizVyp)
    {
      // When IsFazeTypuSpisovna is false the answer is false before stavSul is looked at, so a
      // null state only throws when that check is true. There, the item must be neither borrowed
      // nor lost from the archive.
      if (GWflClientCommon.IsFazeTypuSpisovna())
      {
        if (stavSul == null || stavSul.IsNull)
        {
          throw new GArgumentNullException(23100041);
        }

        return (!IGSpiCommon.Vypujceno(prizVyp) && !IGSpiCommon.ZtracenoZeSpisovny(stavSul));
      }
      else
        return false;
    }

    public static bool LzeVratitVypujcku(GInt16 prizVyp)
    {
      // Returning a loan is allowed exactly when the item is currently borrowed.
      if (prizVyp == null || prizVyp.IsNull)
      {
        throw new GArgumentNullException(23100042);
      }

      return IGSpiCommon.Vypujceno(prizVyp);
    }

    public static bool LzeZtratitVypujcku(GInt16 prizVyp)
    {
      // Loss from a loan needs the item to be borrowed and not already lost from that loan.
      if (prizVyp == null || prizVyp.IsNull)
      {
        throw new GArgumentNullException(23100043);
      }

      return IGSpiCommon.Vypujceno(prizVyp) && !IGSpiCommon.ZtracenoZVypujcky(prizVyp);
    }

    public static bool LzeZtratitZeSpisovny(GInt16 stavSul, GInt16 prizVyp)
    {
      // Only prizVyp is null-checked; stavSul goes to ZtracenoZeSpisovny as given. Loss from the
      // archive needs the item to be not borrowed, not lost from a loan, and not already lost from
      // the archive.
      if (prizVyp == null || prizVyp.IsNull)
      {
        throw new GArgumentNullException(23100044);
      }

      return (!IGSpiCommon.Vypujceno(prizVyp) && !IGSpiCommon.ZtracenoZVypujcky(prizVyp)
        && !IGSpiCommon.ZtracenoZeSpisovny(stavSul));
    }

    public static bool LzeVratitZtracenyZeSpisovny(GInt16 stavSul, GInt16 prizVyp)
    {
      // The reverse of the loss check: not borrowed, but already lost from the archive.
      if (prizVyp == null || prizVyp.IsNull)
      {
        throw new GArgumentNullException(23100045);
      }

      return !IGSpiCommon.Vypujceno(prizVyp) && IGSpiCommon.ZtracenoZeSpisovny(stavSul);
    }

    /// <summary>
    /// Pomocná funkce, která rozhodne, zda se jedná o neevidovaný dokument
    /// u dokumentù se pole <see cref="GObsahBalikuDto.stav_sul"/> v tabulce nenaplòuje a pøíznak neevidován se používá jiný
    /// </summary>
    /// <returns>Vrací true, pokud se jedná o neevidovaný dokument</returns>
    public static bool IsNeevidovDokSpisVBaliku(DataRow row)
    {
      // priz_neevid takes priority when the column exists: blank, including DBNull, means false,
      // and otherwise the value must parse as int and equal 1. Without that column stav_sul
      // decides, and with neither column the answer is false.
      if (row.Table.Columns.Contains("priz_neevid"))
      {//nemusíme to kontrolovat u dokumentù
        string priz = row["priz_neevid"].ToString();
        if (priz == string.Empty)
          return false;
        else
          return (int.Parse(row["priz_neevid"].ToString()) == 1);
      }
      else if (row.Table.Columns.Contains("stav_sul"))
      {//toto je tu na to, aby funkce mohla bìžet i u tabulek spi_balik_view, spi_neevidovano_spis_detail vracejících datový øádek
        // A blank stav_sul is written back to the row as 0 before parsing, so the caller's row
        // changes as a side effect. The value is then compared with NeevidovanoDokumentV.
        if (row["stav_sul"].ToString().Trim() == string.Empty)
          row["stav_sul"] = 0;

        return (int.Parse(row["stav_sul"].ToString()) == (int)SpicsulEnum.NeevidovanoDokumentV);
      }
      return false;
    }


    /// <summary>
    /// Pomocná funkce, která rozhodne, zda se jedná o neevidovaný dokument
    /// u dokumentù se pole <see cref="GObsahBalikuDto.stav_sul"/> v tabulce nenaplòuje a pøíznak neevidován se používá jiný
    /// </summary>
    /// <returns>Vrací true, pokud se jedná o neevidovaný dokument</returns>
    public static bool IsNeevidovDokSpisVBaliku(GObsahBalikuDto row)
    {
      // Same rule as the priz_neevid branch of the DataRow overload: empty text means false,
      // otherwise the flag must equal 1. The DTO has no stav_sul fallback.
      GInt16 priz = row.priz_neevid;
      if (priz.ToString() == string.Empty)
        return false;
      else
        return (priz == 1);
    }

    #endregion
    #region Odeslaní mailem, slozky atd

    public static void GenerujIPBalik(GUserProcess UserProcess, TypGenerovanehoBalicku _typBalicku, GString _ixp, string _slozkaProGenerovani, out string newFileName, out string hlaska)
    {
      try
      {
        // The out values start as an empty message and a null file name, and the generators fill
        // them through ref.
        hlaska = string.Empty;
        newFileName = null;

        // The folder is trimmed before validation, so an all-space folder counts as empty and the
        // generators receive the trimmed path.
        _slozkaProGenerovani = _slozkaProGenerovani.Trim();

        if (_ixp.IsNullOrEmpty)
        {
          throw new GArgumentNullException(23100186);
        }
        if (_slozkaProGenerovani == string.Empty)
        {
          throw new GArgumentNullException(23100187);
        }
        switch (_typBalicku)
        {
          case TypGenerovanehoBalicku.SIP:
            // The state is set to PlatnyPackageSIP only after VytvoritSipBalicek returns. If
            // creation throws, the update is skipped and the exception is wrapped below. The DIP
            // branch changes no state.
            new GSip(UserProcess).VytvoritSipBalicek(_ixp, _slozkaProGenerovani, ref newFileName, ref hlaska, true, "", true, GWflClientCommon.UkladatSIPBalickyNaLocal);
            //pokud všechno probìhlo v poøádku, fungovalo digitální spisovna, tak musíme zmìnit stav balíèku
            new GDigitalniSpisovna(UserProcess).UpdateStavExt(_ixp, SpicsexEnum.PlatnyPackageSIP);
            break;
          case TypGenerovanehoBalicku.DIP:
            new GDip(UserProcess).VytvoritDipBalicek(_ixp, _slozkaProGenerovani, ref newFileName, ref hlaska);
            break;
          default:
            // Any package kind other than SIP and DIP is rejected; the GArgumentException passes
            // through the GException catch unchanged.
            throw new GArgumentException(23100185);
        }
      }
      catch (GException) { throw; }
      catch (Exception e) { throw new GException(23100188, 23120054, e); }
    }

    public static void GenerujDIPBalik(GString _ixp, GString _ixsVyl, string _path, GUserProcess UserProcess, out string _SIPName, out string hlaska)
    {
      try
      {
        hlaska = string.Empty;
        _SIPName = null;

        if (_ixp.IsNullOrEmpty)
        {
          throw new GArgumentNullException(23100201);
        }

        // The generator returns the name without extension. ".zip" is appended, and the file is
        // written to the plain concatenation _path + name, so _path needs its trailing separator:
        // "out/" and "abc" give "out/abc.zip". The memory stream is disposed once it has been
        // written.
        using (MemoryStream l_streamDip = new GDip(UserProcess).VytvoritDipBalicek(_ixp, _ixsVyl, ref _SIPName, ref hlaska))
        {
          _SIPName = _SIPName + ".zip";
          GIOSupport.StreamToFile(l_streamDip, _path + _SIPName, true);

          Log.Debug("GenerujDIPBalik:GenerujDIPBalik 23100205 _slozkaProGenerovani:{0}, _SIPName: {1}", _path, _SIPName);
        }
      }
      catch (GException) { throw; }
      catch (Exception e)
      { throw new GException(23100206, 23120054, e); }
    }

    public static void OdesliDIPBalicekMailem(string _filePath, string _emailAdresa, GUserProcess UserProcess)
    {
      try
      {
        // The same address fills both address arguments, and only the file name, not its folder,
        // goes into the two texts built here, e.g. "DIP: abc.zip".
        GWflClientCommon.OdesliSouborMailem(_filePath, _emailAdresa, _emailAdresa, "DIP: " + Path.GetFileName(_filePath), "DIP " + GResources.GetResourceText(ThisAssembly, 23120174, true) + ": " + Path.GetFileName(_filePath), UserProcess);
        Log.Debug("OdesliDIPBalicekMailem 23100352: _filePath{0}_emailAdresa{1}", _filePath, _emailAdresa);
      }
      catch (GException) { throw; }
      catch (Exception e)
      { throw new GException(23100351, 23120054, e); }
    }


    /// <summary>
    /// SIP balíèky se generují do lokální složky nastavené v konfiguraèním souboru<br/>
    /// pokud není složka nastavená, nebo pokud složka neexistuje, tak se nastaví složka TEMP který se nastaví
    /// aplikací pro klienty ISServices nebo MFTP
    /// </summary>
    public static string GetSlozkaProGenerovaniSIPBaliku(TypGenerovanehoBalickuDlePrijemce _typ, out string hlaska)
    {
      try
      {
        hlaska = string.Empty;
        string l_slozka;

        // For the L type with local saving switched off, the method returns an empty path and an
        // empty message at once.
        if (_typ == TypGenerovanehoBalickuDlePrijemce.L && GWflClientCommon.UkladatSIPBalickyNaLocal == false)
        {
          return string.Empty;
        }

        // A null configured folder is treated like an empty one.
        l_slozka = GWflClientCommon.GetSlozkaProGenerovaniSIP(_typ) ?? string.Empty;

        // Directory existence is only checked outside the web app; there, an unset folder is the
        // only failure.
        bool l_ok = true;
        if (l_slozka == string.Empty)
        {
          hlaska += GResources.GetResourceText(ThisAssembly, 23120032, true);
          l_ok = false;
        }
        else if (!GWflClientCommon.IsFazeWebApp() && !Directory.Exists(l_slozka))
        {
          hlaska += GResources.GetResourceText(ThisAssembly, 23120033, true);
          l_ok = false;
        }

        if (!l_ok)
        {
          hlaska += Environment.NewLine;
          // In the web app the message gains an extra text and the result is empty, so the caller
          // gets no folder. Otherwise the temp directory is used and also saved as the setting for
          // this type, so the next call finds it configured.
          if (GWflClientCommon.IsFazeWebApp())
          {
            hlaska += Environment.NewLine;
            hlaska += GResources.GetResourceText(ThisAssembly, 23120053, true);
            return string.Empty;
          }
          else
          {
            l_slozka = GTempFiles.GetTempDirectory();
            GWflClientCommon.SetSlozkaProGenerovaniSIP(_typ, l_slozka);
            hlaska += GResources.GetResourceText(ThisAssembly, 23120034, true) + " - " + l_slozka;
            hlaska += Environment.NewLine;
            hlaska += Environment.NewLine;
            hlaska += GResources.GetResourceText(ThisAssembly, 23120035, true);
          }
        }

        // GetFullPath turns a relative folder into an absolute one based on the current directory.
        // It keeps a trailing separator only if the folder already had one.
        return Path.GetFullPath(l_slozka);
      }
      catch (GException) { throw; }
      catch (Exception e) { throw new GException(23100139, 23120054, e); }
    }

    #endregion
    #region Vraceni vypujcek

    public static string KontrolaVraceniVypujcek(GUserProcess UserProcess)
    {
      try
      {
        string l_hlaska = string.Empty;


        // The check runs only when database parameter spi_kon_vyp reads ANO after trimming and
        // upper-casing, with NE as default. Otherwise an empty string is returned without querying
        // the counts.
        if ((UserProcess.Configuration.GetDatabaseParameter("spi_kon_vyp", "NE")).ToString().Trim().ToUpper() == "ANO")
        {
          int l_iPocet, l_iPocetDnes, l_iPocetDoTriDnu;
          new GInfoSouhrn(UserProcess).GetPocetVypujcekKVraceni(out l_iPocet, out l_iPocetDnes, out l_iPocetDoTriDnu);

          // The message holds at most two sentences: first for l_iPocet, then for l_iPocetDnes on
          // a new line. Each uses the noun form GetTextikVypucjkyVeSpravnemTvaru picks for its
          // count; for example, 3 takes the 2–4 form.
          if (l_iPocet > 0)
          {
            l_hlaska = l_hlaska + GResources.GetResourceText(ThisAssembly, 23120036, true);
            l_hlaska = l_hlaska + " " + l_iPocet.ToString().Trim();
            l_hlaska = l_hlaska + " " + GetTextikVypucjkyVeSpravnemTvaru(l_iPocet) + ".";
          }

          if (l_iPocetDnes > 0)
          {
            if (l_hlaska != string.Empty)
              l_hlaska = l_hlaska + Environment.NewLine;

            l_hlaska = l_hlaska + GResources.GetResourceText(ThisAssembly, 23120040, true);
            l_hlaska = l_hlaska + " " + l_iPocetDnes.ToString().Trim();
            l_hlaska = l_hlaska + " " + GetTextikVypucjkyVeSpravnemTvaru(l_iPocetDnes) + ".";
          }
        }

        return l_hlaska;
      }
      catch (GException) { throw; }
      catch (Exception e) { throw new GException(23100140, 23120054, e); }
    }

    /// <summary>
    /// Vraci spravny tvar textiku podle pocet vypujcek
    /// </summary>
    public static string GetTextikVypucjkyVeSpravnemTvaru(int l_iPocet)
    {
      // Chooses among three resource texts by exact count: 1; then 2, 3 or 4; then everything
      // else, including 0, negatives and 5 or more. For example, 5 and 22 both take the third
      // text.
      switch (l_iPocet)
      {
        case 1:
          return GResources.GetResourceText(ThisAssembly, 23120037, true);
        case 2:
        case 3:
        case 4:
          return GResources.GetResourceText(ThisAssembly, 23120038, true);
        default:
          return GResources.GetResourceText(ThisAssembly, 23120039, true);
      }
    }

    #endregion

    #region Infopanel, souhrn

    /// <param name="_gin_n23_vedd">používá se kvùli zeštíhlení objektu Gin</param>
    public static string GetInfoODokSpisBalik(GString _ixp, bool _gin_n23_vedd)
    {
      // The PID line always comes first, so even the final fallback text follows it. Three sources
      // are tried in order: an existing PID record, the GDetailNeevidDokSpis detail, and a package
      // detail. A failure in either of the last two moves on to the next.
      string l_infoO = "PID: " + _ixp;
      l_infoO += Environment.NewLine;
      try
      {
        GDetWflspid l_pid = new GDetWflspid(GUserProcess.Current);
        GGinsfun l_gfun = new GGinsfun(GUserProcess.Current);

        if (l_pid.ExistIxp(_ixp))
        {
          //vč Kontroly opravnění není moc vhodné, a na infopanelu se přeci zobrazují data i bez oprávnění
          l_pid.ReadDbDataBezKontrolyOpravneni(_ixp);

          // PrizSpis chooses between two kind texts. For a document, the parent spis id follows on
          // its own line.
          l_infoO += GResources.GetResourceText(ThisAssembly, 23120089, true) + " " + (l_pid.PrizSpis == (short)SpispEnum.JeSpis ? GResources.GetResourceText(ThisAssembly, 23120081, true) : GResources.GetResourceText(ThisAssembly, 23120082, true)) + ".";

          if (l_pid.PrizSpis == (short)SpispEnum.JeDokument)
          {
            l_infoO += Environment.NewLine;

            l_infoO += GResources.GetResourceText(ThisAssembly, 23120090, true) + " " + l_pid.IxpSpis + ".";
          }

          if (!l_pid.IxsZup.IsNullOrEmpty)
          {
            l_infoO += Environment.NewLine;
            l_infoO += GResources.GetResourceText(ThisAssembly, 23120083, true) + " " + l_pid.IxsZup + ".";
          }

          // The state line uses the tooltip of the record's StavPis icon. The functionary line
          // appears only when IxsFunAkt is set, and its name is trimmed.
          GIconDefinition l_stav = GWflClientCommon.GetGIconDefinitionStavPisemnosti(l_pid.StavPis);
          l_infoO += Environment.NewLine;
          l_infoO += GResources.GetResourceText(ThisAssembly, 23120086, true) + ": " + l_stav.tooltip + ".";
          if (!l_pid.IxsFunAkt.IsNullOrEmpty)
          {
            l_infoO += Environment.NewLine;
            l_infoO += GResources.GetResourceText(ThisAssembly, 23120087, true) + ": " + l_gfun.JmenoReferentaVeFunkciANazevFunkce(l_pid.IxsFunAkt).ToString().Trim() + ".";
          }
        }
        else
        {
          //neevidovaný dokument v baliku
          GDetailNeevidDokSpis l_dokSpis = new GDetailNeevidDokSpis(GUserProcess.Current);
          try
          {
            // Any exception from this detail lookup, GException included, is caught below and
            // leads to the package attempt, so this failure itself is never reported.
            GNeevidDokSpisDto model = l_dokSpis.Detail(_ixp);

            l_infoO += GResources.GetResourceText(ThisAssembly, 23120080, true) + " " + (model.priz_spis == (short)SpispEnum.JeSpis ? GResources.GetResourceText(ThisAssembly, 23120081, true) : GResources.GetResourceText(ThisAssembly, 23120082, true)) + ".";
            if (!model.ixs_zup.IsNullOrEmpty)
            {
              l_infoO += Environment.NewLine;
              l_infoO += GResources.GetResourceText(ThisAssembly, 23120083, true) + " " + model.ixs_zup.ToString().Trim() + ".";
            }
            // priz_vyp.Value is read directly; any nonzero value adds one fixed line with no
            // detail about the loan.
            if (model.priz_vyp.Value != 0)
            {
              l_infoO += Environment.NewLine;
              l_infoO += GResources.GetResourceText(ThisAssembly, 23120085, true) + ".";
            }
            if (!model.ixs_fun.IsNullOrEmpty)
            {
              l_infoO += Environment.NewLine;
              l_infoO += GResources.GetResourceText(ThisAssembly, 23120087, true) + ": " + l_gfun.JmenoReferentaVeFunkciANazevFunkce(model.ixs_fun).ToString().Trim() + ".";
            }
          }
          catch (Exception)
          {
            try
            {
              //detail baliku
              GDetailBaliku detailBaliku = new GDetailBaliku(GUserProcess.Current);
              detailBaliku.ReadDetailBaliku(_ixp);
              l_infoO += GResources.GetResourceText(ThisAssembly, 23120006, true) + ".";
              // StavSul is cast to SpicsulEnum and shown through the state icon's tooltip. An
              // empty tooltip, as for unlisted states, skips the state line.
              GIconDefinition ik = GetGIconDefinitionStavVeSpisovne((SpicsulEnum)detailBaliku.StavSul.Value, _gin_n23_vedd);
              if (ik.tooltip != string.Empty)
              {
                l_infoO += Environment.NewLine;
                l_infoO += GResources.GetResourceText(ThisAssembly, 23120086, true) + ": " + ik.tooltip;
              }
              if (!detailBaliku.IxsFunAkt.IsNullOrEmpty)
              {
                l_infoO += Environment.NewLine;
                l_infoO += GResources.GetResourceText(ThisAssembly, 23120087, true) + ": " + l_gfun.JmenoReferentaVeFunkciANazevFunkce(detailBaliku.IxsFunAkt).ToString().Trim() + ".";
              }
            }
            catch (Exception)
            {
              // When neither record kind is found, the fallback text is appended after the PID
              // line and the method still returns normally.
              l_infoO += GResources.GetResourceText(ThisAssembly, 23120079, true);
            }
          }
        }

      }
      catch (GException) { throw; }
      catch (Exception e) { throw new GException(23100064, 23120054, e); }

      return l_infoO;
    }


    #endregion

    #region Nastaveni+param.

    /// <summary>
    /// Konf.param. - pouziti "Spisovna pouze ke cteni" u externich uzivatelu 
    /// </summary>
    public static GInt16 ParamKonVolUlm
    {
      get
      {
        // Read anew from database configuration on every access, with 0 passed as the default
        // value.
        return new GInt16((short)GUserProcess.Current.Configuration.GetDatabaseParameter("spi_kon_vol_ulm", 0));
      }
    }

    #endregion

    #region Ostatní

    public static void SaveSettingsFiltru(GSpiPrehledFilterDto _dto, string ID, GUserProcess UserProcess)
    {
      try
      {
        // Only Vlastni is saved, as its ToString text under setting ID and key "Vlastni".
        // GetSettingsFiltru reads the same pair back.
        UserProcess.UserSettings.SetUserSetting(ID, "Vlastni", _dto.Vlastni.ToString());
      }
      catch (GException) { throw; }
      catch (Exception e) { throw new GException(23100483, 23120240, e); }
    }

    public static void GetSettingsFiltru(ref GSpiPrehledFilterDto _dto, string ID, GUserProcess UserProcess)
    {
      try
      {
        // The stored text is turned back into a bool by GetSettingBoolValue, with false as the
        // default.
        _dto.Vlastni = GWflClientCommon.GetSettingBoolValue(UserProcess.UserSettings.GetUserSetting(ID, "Vlastni"), false);
      }
      catch (GException) { throw; }
      catch (Exception e) { throw new GException(23100482, 23120240, e); }
    }

    public static WflctddEnum GetWflctddEnumByTypSeznamu(TypSeznamuNeaktivni _typSeznamu)
    {
      try
      {
        // PodaniEPodatelna, StornovanoPodaniEDoruceni and uzavreno all map to SpisovyUzel, and
        // Ztraceno maps to Pomocny. Other list types, such as Priorizovano or the Skartovano ones,
        // give __Undefined.
        switch (_typSeznamu)
        {
          case TypSeznamuNeaktivni.ZarazenDoAsktN:
            return WflctddEnum.Posta;
          case TypSeznamuNeaktivni.Stornovano:
            return WflctddEnum.MaUkonceno;
          case TypSeznamuNeaktivni.Ztraceno:
            return WflctddEnum.Pomocny;
          case TypSeznamuNeaktivni.PodaniEPodatelna:
            return WflctddEnum.SpisovyUzel;
          case TypSeznamuNeaktivni.StornovanoPodaniEDoruceni:
            return WflctddEnum.SpisovyUzel;
          case TypSeznamuNeaktivni.Predano:
            return WflctddEnum.SSL;
          case TypSeznamuNeaktivni.uzavreno:
            return WflctddEnum.SpisovyUzel;
          case TypSeznamuNeaktivni.PreevidovaneDokumenty:
            return WflctddEnum.Eldorado;
          default:
            return WflctddEnum.__Undefined;
        }
      }
      catch (Exception e) { throw new GException(23100143, 23120054, e); }
    }

    public static TypAkceSkartacnihoRizeni GetTypAkceSkartacnihoRizeniByTypSkartacnihoRizeni(TypSkartacnihoRizeni _typ)
    {
      // Starts at __Undefined and keeps it for types without a case, such as X, D, MAS and
      // ZastaveneDSS. MA and MS map to the extraordinary proposals, and TSS to its own proposal.
      TypAkceSkartacnihoRizeni l_TypAkceSkartacnihoRizeni = TypAkceSkartacnihoRizeni.__Undefined;

      switch (_typ)
      {
        case TypSkartacnihoRizeni.Zarazen:
          l_TypAkceSkartacnihoRizeni = TypAkceSkartacnihoRizeni.Zarazeni;
          break;
        case TypSkartacnihoRizeni.A:
          l_TypAkceSkartacnihoRizeni = TypAkceSkartacnihoRizeni.NavrhA;
          break;
        case TypSkartacnihoRizeni.S:
          l_TypAkceSkartacnihoRizeni = TypAkceSkartacnihoRizeni.NavrhS;
          break;
        case TypSkartacnihoRizeni.V:
          l_TypAkceSkartacnihoRizeni = TypAkceSkartacnihoRizeni.NavrhV;
          break;
        case TypSkartacnihoRizeni.VA:
          l_TypAkceSkartacnihoRizeni = TypAkceSkartacnihoRizeni.NavrhVA;
          break;
        case TypSkartacnihoRizeni.VS:
          l_TypAkceSkartacnihoRizeni = TypAkceSkartacnihoRizeni.NavrhVS;
          break;
        case TypSkartacnihoRizeni.MA:
          l_TypAkceSkartacnihoRizeni = TypAkceSkartacnihoRizeni.MimoradnyNavrhA;
          break;
        case TypSkartacnihoRizeni.MS:
          l_TypAkceSkartacnihoRizeni = TypAkceSkartacnihoRizeni.MimoradnyNavrhS;
          break;
        case TypSkartacnihoRizeni.TSS:
          l_TypAkceSkartacnihoRizeni = TypAkceSkartacnihoRizeni.TssNavrh;
          break;
        default:
          break;
      }

      return l_TypAkceSkartacnihoRizeni;
    }


    #endregion

    #endregion
  }
}
