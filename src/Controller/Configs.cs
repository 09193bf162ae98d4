/*
 * Reads and writes named keys in the executable's appSettings section. Reads go through
 * ConfigurationManager.AppSettings. Writes open the exe configuration, overwrite existing keys,
 * save only modified entries and refresh the section so later reads see the new values. Some
 * classes load every key into properties in their constructor, and their Set method writes the
 * current properties back. The others expose one get/set pair per key. Each method catches every
 * exception and prints it to the console; getters then return a fallback value, and setters leave
 * the file unchanged because Save is the last step that can fail.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Linq;

namespace TelreVex.Controller
{
    /// <summary>
    /// The constructor fills every property from the file, so an instance reflects the stored
    /// values at creation; callers edit properties and then call SetConsultorio to persist them.
    /// </summary>
    public sealed class Consultorio
    {
        public Consultorio()
        {
            GetConsultorio();
        }

        public string Nome { get; set; }

        public string Rua { get; set; }

        public string Numero { get; set; }

        public string Bairro { get; set; }

        public string Estado { get; set; }

        public string Cidade { get; set; }

        public string Cep { get; set; }

        public string Telefone { get; set; }

        public string Site { get; set; }

        public string Email { get; set; }

        public string Logo { get; set; }

        /// <summary>
        /// The AppSettings indexer returns null for an absent key rather than throwing, so a
        /// missing key leaves that property null instead of reaching the catch.
        /// </summary>
        private void GetConsultorio()
        {
            try
            {
                Nome = ConfigurationManager.AppSettings["NomeConsultorio"];
                Rua = ConfigurationManager.AppSettings["RuaConsultorio"];
                Numero = ConfigurationManager.AppSettings["NumeroConsultorio"];
                Bairro = ConfigurationManager.AppSettings["BairroConsultorio"];
                Estado = ConfigurationManager.AppSettings["EstadoConsultorio"];
                Cidade = ConfigurationManager.AppSettings["CidadeConsultorio"];
                Cep = ConfigurationManager.AppSettings["CepConsultorio"];
                Telefone = ConfigurationManager.AppSettings["TelefoneConsultorio"];
                Site = ConfigurationManager.AppSettings["SiteConsultorio"];
                Email = ConfigurationManager.AppSettings["EmailConsultorio"];
                Logo = ConfigurationManager.AppSettings["LogoConsultorio"];
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Every key must already exist and every property must be non-null: an absent key makes
        /// Settings[key] null, and a null property fails on ToString. Either case jumps to the
        /// catch before Save, so no key is written.
        /// </summary>
        public void SetConsultorio()
        {
            try
            {
                // ConfigurationUserLevel.None opens the configuration file that belongs to the
                // executable itself, not a per-user file.
                var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                configuration.AppSettings.Settings["NomeConsultorio"].Value = Nome.ToString();
                configuration.AppSettings.Settings["RuaConsultorio"].Value = Rua.ToString();
                configuration.AppSettings.Settings["NumeroConsultorio"].Value = Numero.ToString();
                configuration.AppSettings.Settings["BairroConsultorio"].Value = Bairro.ToString();
                configuration.AppSettings.Settings["EstadoConsultorio"].Value = Estado.ToString();
                configuration.AppSettings.Settings["CidadeConsultorio"].Value = Cidade.ToString();
                configuration.AppSettings.Settings["CepConsultorio"].Value = Cep.ToString();
                configuration.AppSettings.Settings["TelefoneConsultorio"].Value = Telefone.ToString();
                configuration.AppSettings.Settings["SiteConsultorio"].Value = Site.ToString();
                configuration.AppSettings.Settings["EmailConsultorio"].Value = Email.ToString();
                configuration.AppSettings.Settings["LogoConsultorio"].Value = Logo.ToString();

                // RefreshSection drops the cached appSettings, so the next
                // ConfigurationManager.AppSettings read reloads from disk; without it, the getters
                // would keep returning the values loaded before the save.
                configuration.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }
    }

    /// <summary>
    /// Holds no state; each method reads or writes a single key directly, so values are never
    /// cached between calls.
    /// </summary>
    public sealed class ConfiguracoesSistema
    {
        public void SetEquipamentos(string equipamentos)
        {
            try
            {
                var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                // This writes the "Edicao" key, the same key GetEdicao reads back.
                configuration.AppSettings.Settings["Edicao"].Value = equipamentos;

                configuration.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// An absent key returns null, not the empty string; the empty string comes back only when
        /// an exception is thrown.
        /// </summary>
        public string GetME()
        {
            try
            {
                var me = ConfigurationManager.AppSettings["ME"];

                return me;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return "";
            }
        }

        public void SetME(string me)
        {
            try
            {
                var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                configuration.AppSettings.Settings["ME"].Value = me;

                configuration.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// As with GetME, a missing "Serial" key yields null, and the empty string is returned only
        /// on an exception.
        /// </summary>
        public string GetMySerial()
        {
            try
            {
                var serialNumber = ConfigurationManager.AppSettings["Serial"];

                return serialNumber;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return "";
            }
        }

        public void SetMySerial(string serialNumber)
        {
            try
            {
                var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                configuration.AppSettings.Settings["Serial"].Value = serialNumber;

                configuration.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        public Color GetThemeColor()
        {
            try
            {
                // The stored text holds four comma-separated integers in A,R,G,B order, e.g.
                // "255,0,120,215" gives opaque alpha with R 0, G 120, B 215. A missing key, fewer
                // than four parts, non-numeric text or a component outside 0–255 throws and falls
                // back to LightBlue.
                List<string> parts = ConfigurationManager.AppSettings["ThemePrimaryColor"].Split(',').ToList();

                Color color = Color.FromArgb(Convert.ToInt32(parts[0]), Convert.ToInt32(parts[1]), Convert.ToInt32(parts[2]), Convert.ToInt32(parts[3]));

                return color;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return Color.LightBlue;
            }
        }

        public void SetThemeColor(Color color)
        {
            try
            {
                var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                // The components are written in the same A,R,G,B order that GetThemeColor parses.
                configuration.AppSettings.Settings["ThemePrimaryColor"].Value = color.A.ToString() + "," + color.R.ToString() + "," + color.G.ToString() + "," + color.B.ToString();

                configuration.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        public DateTime GetLimite()
        {
            try
            {
                // Convert.ToDateTime returns DateTime.MinValue for a null string, so a missing key
                // yields MinValue; the year-5000 fallback applies only when the text cannot be
                // parsed.
                var configData = ConfigurationManager.AppSettings["Limite"];
                DateTime limiteData = Convert.ToDateTime(configData);
                return limiteData;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return new DateTime(5000, 1, 1);
            }
        }

        public void SetLimite(DateTime newLimite)
        {
            try
            {
                var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                // The text is written day first, and the "/" in the format is replaced by the
                // culture's date separator. Reading it back in GetLimite uses the current culture,
                // so "05/03/2030" is read as 5 March only under a day-first culture.
                configuration.AppSettings.Settings["Limite"].Value = newLimite.ToString("dd/MM/yyyy");

                configuration.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        public string GetEdicao()
        {
            try
            {
                return ConfigurationManager.AppSettings["Edicao"];
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return "";
            }
        }

        public int GetTamanhoTela()
        {
            try
            {
                // Convert.ToInt32 turns a null string into 0, so a missing key returns 0; the
                // default of 32 is returned only for non-numeric or overflowing text.
                int polegadas = Convert.ToInt32(ConfigurationManager.AppSettings["TamanhoTelaSecundariaPolegadas"]);
                return polegadas;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return 32;
            }
        }

        public void SetTamanhoTela(int polegadas)
        {
            try
            {
                var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                configuration.AppSettings.Settings["TamanhoTelaSecundariaPolegadas"].Value = polegadas.ToString();

                configuration.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }
    }

    /// <summary>
    /// Each offset is parsed with double.Parse and written with double.ToString, both using the
    /// current culture, so the decimal separator round-trips only while that culture stays the
    /// same. Getters return 0.0 when a key is missing or cannot be parsed.
    /// </summary>
    public sealed class ConfiguracoesSensores
    {
        public double GetGyroOffSetX()
        {
            try
            {
                double offSet = double.Parse(ConfigurationManager.AppSettings["OffSetGyroX"]);

                return offSet;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return 0.0;
            }
        }

        public double GetGyroOffSetY()
        {
            try
            {
                double offSet = double.Parse(ConfigurationManager.AppSettings["OffSetGyroY"]);

                return offSet;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return 0.0;
            }
        }

        /// <summary>
        /// This writes the OffSetGyroX and OffSetGyroY keys that GetGyroOffSetX and GetGyroOffSetY
        /// read. Both values are saved together; if either key is absent, neither is saved.
        /// </summary>
        public void SetOffSetAcelerometro(double offsetX, double offsetY)
        {
            try
            {
                var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                configuration.AppSettings.Settings["OffSetGyroX"].Value = offsetX.ToString();
                configuration.AppSettings.Settings["OffSetGyroY"].Value = offsetY.ToString();

                configuration.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        public double GetOffSetEletrodo1()
        {
            try
            {
                double offsetEletrodo1 = double.Parse(ConfigurationManager.AppSettings["OffSetEletrodo1"]);

                return offsetEletrodo1;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return 0.0;
            }
        }

        public double GetOffSetEletrodo2()
        {
            try
            {
                double offsetEletrodo2 = double.Parse(ConfigurationManager.AppSettings["OffSetEletrodo2"]);

                return offsetEletrodo2;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return 0.0;
            }
        }

        public double GetOffSetEletrodo3()
        {
            try
            {
                double offsetEletrodo3 = double.Parse(ConfigurationManager.AppSettings["OffSetEletrodo3"]);

                return offsetEletrodo3;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return 0.0;
            }
        }

        /// <summary>
        /// This writes the three keys read by GetOffSetEletrodo1, 2 and 3 in one save. A missing
        /// key aborts the whole save.
        /// </summary>
        public void SetOffSetsSystemAldara(double offsetEletrodo1, double offsetEletrodo2, double offsetEletrodo3)
        {
            try
            {
                var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                configuration.AppSettings.Settings["OffSetEletrodo1"].Value = offsetEletrodo1.ToString();
                configuration.AppSettings.Settings["OffSetEletrodo2"].Value = offsetEletrodo2.ToString();
                configuration.AppSettings.Settings["OffSetEletrodo3"].Value = offsetEletrodo3.ToString();

                configuration.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }
    }

    /// <summary>
    /// The constructor loads every setting, and SetConfiguracoesAldara writes all of them back.
    /// Loading stops at the first key that is missing or cannot be parsed, so that property and
    /// every one read after it keep their defaults (0, false or null).
    /// </summary>
    public sealed class ConfiguracoesAldara
    {
        public ConfiguracoesAldara()
        {
            GetConfiguracoesAldara();
        }

        public int TempoNistagmoOA { get; set; }

        public int TempoNistagmoOF { get; set; }

        public int TempoNistagmoSemi { get; set; }

        public int Amplitude1Pendular { get; set; }

        public int Amplitude2Pendular { get; set; }

        public bool Amplitude2PendularCheck { get; set; }

        public int TempoPendular { get; set; }

        public double FrequenciaPendular { get; set; }


        public int Amplitude1Opto { get; set; }

        public int Amplitude2Opto { get; set; }

        public bool Amplitude2OptoCheck { get; set; }

        public int TempoOpto { get; set; }


        public int TempoPrpdPre { get; set; }

        public int TempoPrpdRotacao { get; set; }


        public int TempoCaloricaPre { get; set; }

        public int TempoCaloricaPos { get; set; }
        
        public int TempoCaloricaFixacao { get; set; }

        public string PrimeiraCalorica { get; set; }

        private void GetConfiguracoesAldara()
        {
            try
            {
                TempoNistagmoOA = int.Parse(ConfigurationManager.AppSettings["TempoNistagmoOA"]);

                TempoNistagmoOF = int.Parse(ConfigurationManager.AppSettings["TempoNistagmoOF"]);

                TempoNistagmoSemi = int.Parse(ConfigurationManager.AppSettings["TempoNistagmoSemi"]);

                // FrequenciaPendular is read fourth, before the amplitudes, so a bad value here
                // leaves all the pendular, opto, PRPD and caloric settings at their defaults.
                FrequenciaPendular = double.Parse(ConfigurationManager.AppSettings["FrequenciaPendular"]);

                Amplitude1Pendular = int.Parse(ConfigurationManager.AppSettings["Amplitude1Pendular"]);

                Amplitude2Pendular = int.Parse(ConfigurationManager.AppSettings["Amplitude2Pendular"]);

                // bool.Parse accepts "True" or "False" in any letter case, and bool.ToString in
                // the setter writes "True" or "False", so the value round-trips.
                Amplitude2PendularCheck = bool.Parse(ConfigurationManager.AppSettings["Amplitude2PendularCheck"]);

                TempoPendular = int.Parse(ConfigurationManager.AppSettings["TempoPendular"]);


                Amplitude1Opto = int.Parse(ConfigurationManager.AppSettings["Amplitude1Opto"]);

                Amplitude2Opto = int.Parse(ConfigurationManager.AppSettings["Amplitude2Opto"]);

                Amplitude2OptoCheck = bool.Parse(ConfigurationManager.AppSettings["Amplitude2OptoCheck"]);

                TempoOpto = int.Parse(ConfigurationManager.AppSettings["TempoOpto"]);


                TempoPrpdPre = int.Parse(ConfigurationManager.AppSettings["TempoPrpdPre"]);

                TempoPrpdRotacao = int.Parse(ConfigurationManager.AppSettings["TempoPrpdRotacao"]);


                TempoCaloricaPre = int.Parse(ConfigurationManager.AppSettings["TempoCaloricaPre"]);

                TempoCaloricaPos = int.Parse(ConfigurationManager.AppSettings["TempoCaloricaPos"]);

                TempoCaloricaFixacao = int.Parse(ConfigurationManager.AppSettings["TempoCaloricaFixacao"]);

                // This stays a raw string and is null when the key is missing. A null value then
                // makes the ToString call in SetConfiguracoesAldara throw, so that method returns
                // false.
                PrimeiraCalorica = ConfigurationManager.AppSettings["PrimeiraCalorica"];
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Returns true only after the save and refresh finish. Any missing key or null property
        /// returns false, and no value is written, because Save is never reached.
        /// </summary>
        public bool SetConfiguracoesAldara()
        {
            try
            {
                var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                configuration.AppSettings.Settings["TempoNistagmoOA"].Value = TempoNistagmoOA.ToString();

                configuration.AppSettings.Settings["TempoNistagmoOF"].Value = TempoNistagmoOF.ToString();

                configuration.AppSettings.Settings["TempoNistagmoSemi"].Value = TempoNistagmoSemi.ToString();

                configuration.AppSettings.Settings["Amplitude1Pendular"].Value = Amplitude1Pendular.ToString();

                configuration.AppSettings.Settings["Amplitude2Pendular"].Value = Amplitude2Pendular.ToString();

                configuration.AppSettings.Settings["Amplitude2PendularCheck"].Value = Amplitude2PendularCheck.ToString();

                configuration.AppSettings.Settings["TempoPendular"].Value = TempoPendular.ToString();

                configuration.AppSettings.Settings["FrequenciaPendular"].Value = FrequenciaPendular.ToString();


                configuration.AppSettings.Settings["Amplitude1Opto"].Value = Amplitude1Opto.ToString();

                configuration.AppSettings.Settings["Amplitude2Opto"].Value = Amplitude2Opto.ToString();

                configuration.AppSettings.Settings["Amplitude2OptoCheck"].Value = Amplitude2OptoCheck.ToString();

                configuration.AppSettings.Settings["TempoOpto"].Value = TempoOpto.ToString();


                configuration.AppSettings.Settings["TempoPrpdPre"].Value = TempoPrpdPre.ToString();
                
                configuration.AppSettings.Settings["TempoPrpdRotacao"].Value = TempoPrpdRotacao.ToString();


                configuration.AppSettings.Settings["TempoCaloricaPre"].Value = TempoCaloricaPre.ToString();

                configuration.AppSettings.Settings["TempoCaloricaPos"].Value = TempoCaloricaPos.ToString();

                configuration.AppSettings.Settings["TempoCaloricaFixacao"].Value = TempoCaloricaFixacao.ToString();

                configuration.AppSettings.Settings["PrimeiraCalorica"].Value = PrimeiraCalorica.ToString();


                configuration.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");

                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());

                return false;
            }
        }
    }

    /// <summary>
    /// The constructor loads both values. Convert turns a missing key into 0 for either property,
    /// so only unparseable text reaches the catch.
    /// </summary>
    public sealed class ConfiguracoesCalculosAldara
    {
        public ConfiguracoesCalculosAldara()
        {
            GetConfiguracoesCalculosAldara();
        }

        public double FiltroDesvio { get; set; }

        public int IntervaloDiscreto { get; set; }

        private void GetConfiguracoesCalculosAldara()
        {
            try
            {
                FiltroDesvio = Convert.ToDouble(ConfigurationManager.AppSettings["FiltroDesvio"]);
                IntervaloDiscreto = Convert.ToInt32(ConfigurationManager.AppSettings["IntervaloDiscreto"]);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        public void SetConfiguracoesCalculosAldara()
        {
            try
            {
                var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                configuration.AppSettings.Settings["FiltroDesvio"].Value = FiltroDesvio.ToString();
                configuration.AppSettings.Settings["IntervaloDiscreto"].Value = IntervaloDiscreto.ToString();

                configuration.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }
    }

    /// <summary>
    /// The constructor loads seven integer settings through Convert.ToInt32, so a missing key
    /// becomes 0. The first non-numeric or overflowing value stops loading and leaves the rest at
    /// 0.
    /// </summary>
    public sealed class ConfiguracoesHit
    {
        public ConfiguracoesHit()
        {
            GetConfiguracoesHit();
        }

        public int FiltroFrequenciaResultante { get; set; }

        public int FiltroFrequenciaC2C3 { get; set; }

        public int VelocidadeMinLateral { get; set; }

        public int VelocidadeMaxLateral { get; set; }

        public int VelocidadeMinAntPos { get; set; }

        public int VelocidadeMaxAntPos { get; set; }

        public int CountSinais { get; set; }

        private void GetConfiguracoesHit()
        {
            try
            {
                FiltroFrequenciaResultante = Convert.ToInt32(ConfigurationManager.AppSettings["FiltroFrequenciaResultante"]);
                FiltroFrequenciaC2C3 = Convert.ToInt32(ConfigurationManager.AppSettings["FiltroFrequenciaC2C3"]);
                VelocidadeMinLateral = Convert.ToInt32(ConfigurationManager.AppSettings["VelocidadeMinLateral"]);
                VelocidadeMaxLateral = Convert.ToInt32(ConfigurationManager.AppSettings["VelocidadeMaxLateral"]);
                VelocidadeMinAntPos = Convert.ToInt32(ConfigurationManager.AppSettings["VelocidadeMinAntPos"]);
                VelocidadeMaxAntPos = Convert.ToInt32(ConfigurationManager.AppSettings["VelocidadeMaxAntPos"]);
                CountSinais = Convert.ToInt32(ConfigurationManager.AppSettings["CountSinais"]);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// All seven keys are written and saved together; an absent key aborts before Save, leaving
        /// the file unchanged.
        /// </summary>
        public void SetConfiguracoesHit()
        {
            try
            {
                var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                configuration.AppSettings.Settings["FiltroFrequenciaResultante"].Value = FiltroFrequenciaResultante.ToString();
                configuration.AppSettings.Settings["FiltroFrequenciaC2C3"].Value = FiltroFrequenciaC2C3.ToString();
                configuration.AppSettings.Settings["VelocidadeMinLateral"].Value = VelocidadeMinLateral.ToString();
                configuration.AppSettings.Settings["VelocidadeMaxLateral"].Value = VelocidadeMaxLateral.ToString();
                configuration.AppSettings.Settings["VelocidadeMinAntPos"].Value = VelocidadeMinAntPos.ToString();
                configuration.AppSettings.Settings["VelocidadeMaxAntPos"].Value = VelocidadeMaxAntPos.ToString();
                configuration.AppSettings.Settings["CountSinais"].Value = CountSinais.ToString();
                configuration.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }
    }

    /// <summary>
    /// Keeps two boolean keys in the file in step with the state held by the Avine class. Reads
    /// come from the file, and each setter updates Avine after saving.
    /// </summary>
    public sealed class ConfiguracoesAvine
    {
        /// <summary>
        /// Convert.ToBoolean maps a null string to false, so missing keys give false. If anything
        /// throws, both Avine flags are reset to false, even one already set true a line earlier.
        /// </summary>
        public void CarregaAvine()
        {
            try
            {
                var isAvailable = Convert.ToBoolean(ConfigurationManager.AppSettings["AvineIsAvailable"]);
                Avine.SetAvineState(isAvailable);

                var isOnline = Convert.ToBoolean(ConfigurationManager.AppSettings["AvineIsOnline"]);
                Avine.SetAvineOnline(isOnline);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                Avine.SetAvineState(false);
                Avine.SetAvineOnline(false);
            }
        }

        /// <summary>
        /// Avine's state takes the new value only after the save succeeds; any failure sets it to
        /// false, whatever value was requested.
        /// </summary>
        public static void SetAvineAvailable(bool isAvailable)
        {
            try
            {
                var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                configuration.AppSettings.Settings["AvineIsAvailable"].Value = isAvailable.ToString();

                configuration.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");

                Avine.SetAvineState(isAvailable);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                Avine.SetAvineState(false);
            }
        }

        /// <summary>
        /// Mirrors SetAvineAvailable for the "AvineIsOnline" key: the save comes first, then the
        /// Avine update, and a failure forces the online flag to false.
        /// </summary>
        public void SetAvineOnline(bool isOnline)
        {
            try
            {
                var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                configuration.AppSettings.Settings["AvineIsOnline"].Value = isOnline.ToString();

                configuration.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");

                Avine.SetAvineOnline(isOnline);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                Avine.SetAvineOnline(false);
            }
        }

        /// <summary>
        /// Reads the value stored in the file, not Avine's in-memory flag, so the two can differ if
        /// Avine was changed elsewhere.
        /// </summary>
        public bool GetAvineOnline()
        {
            try
            {
                var isOnline = Convert.ToBoolean(ConfigurationManager.AppSettings["AvineIsOnline"]);
                
                return isOnline;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return false;
            }
        }

        public bool GetAvineState()
        {
            try
            {
                var isAvailable = Convert.ToBoolean(ConfigurationManager.AppSettings["AvineIsAvailable"]);
                
                return isAvailable;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return false;
            }
        }
    }

    /// <summary>
    /// Keeps two name lists, "Realizador" and "Solicitante", each stored as a single string where
    /// every entry is followed by ';', e.g. "A;B;".
    /// </summary>
    public sealed class ConfiguracoesExame
    {
        public List<string> GetRealizadores()
        {
            try
            {
                // A missing key gives null, so the Split call throws and an empty list is
                // returned.
                var lista = ConfigurationManager.AppSettings["Realizador"];

                var realizadores = lista.Split(';').ToList();

                // The trailing ';' leaves an empty final element: "A;B;" splits into A, B and "",
                // and the empty element is removed here.
                for (int i = 0; i < realizadores.Count; i++)
                    if (string.Equals(realizadores[i], ""))
                        realizadores.RemoveAt(i);

                return realizadores;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return new List<string>();
            }
        }

        public bool SetNewRealizador(string realizador)
        {
            try
            {
                var lista = ConfigurationManager.AppSettings["Realizador"];

                // The name is tested against the whole stored string, not entry by entry. If the
                // text already occurs anywhere, the method returns false and writes nothing;
                // otherwise the name and a ';' are appended.
                if (!lista.Contains(realizador))
                    lista += realizador + ";";
                else
                    return false;

                var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                configuration.AppSettings.Settings["Realizador"].Value = lista;

                configuration.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");

                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Rebuilds the list from the entries that differ from the given name and are not empty,
        /// dropping every exact match. It returns true even when the name was not present.
        /// </summary>
        public bool RemoveRealizador(string realizador)
        {
            try
            {
                var lista = ConfigurationManager.AppSettings["Realizador"];

                string novaLista = string.Empty;

                var realizadores = lista.Split(';').ToList();

                for (int i = 0; i < realizadores.Count; i++)
                {
                    if (realizadores[i] != realizador && realizadores[i] != "")
                    {
                        novaLista += realizadores[i] + ";";
                    }
                }

                // The rebuilt string is written back whole, so an empty result clears the key's
                // value but keeps the key.
                var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                configuration.AppSettings.Settings["Realizador"].Value = novaLista;

                configuration.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");

                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Same parsing as GetRealizadores, applied to the "Solicitante" key. A missing key returns
        /// an empty list.
        /// </summary>
        public List<string> GetSolicitantes()
        {
            try
            {
                var lista = ConfigurationManager.AppSettings["Solicitante"];

                var solicitantes = lista.Split(';').ToList();

                for (int i = 0; i < solicitantes.Count; i++)
                    if (string.Equals(solicitantes[i], ""))
                        solicitantes.RemoveAt(i);

                return solicitantes;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return new List<string>();
            }
        }

        /// <summary>
        /// Same rule as SetNewRealizador: false when the text already occurs in the stored string;
        /// otherwise the name and ';' are appended and saved.
        /// </summary>
        public bool SetNewSolicitante(string solicitante)
        {
            try
            {
                var lista = ConfigurationManager.AppSettings["Solicitante"];

                if (!lista.Contains(solicitante))
                    lista += solicitante + ";";
                else
                    return false;

                var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                configuration.AppSettings.Settings["Solicitante"].Value = lista;

                configuration.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");

                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Same rebuild as RemoveRealizador: all exact matches and empty entries are dropped, and
        /// true is returned whether or not the name was found.
        /// </summary>
        public bool RemoveSolicitante(string solicitante)
        {
            try
            {
                var lista = ConfigurationManager.AppSettings["Solicitante"];

                string novaLista = string.Empty;

                var solicitantes = lista.Split(';').ToList();

                for (int i = 0; i < solicitantes.Count; i++)
                {
                    if (solicitantes[i] != solicitante && solicitantes[i] != "")
                    {
                        novaLista += solicitantes[i] + ";";
                    }
                }

                var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                configuration.AppSettings.Settings["Solicitante"].Value = novaLista;

                configuration.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");

                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return false;
            }
        }
    }
}
