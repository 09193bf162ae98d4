/*
 * Reads and writes exam data in PostgreSQL through Npgsql. It covers the exames table, one provas
 * row per recorded test, one detail table per test name, and a separate provasHit table. A provas
 * row and its detail row are linked by idexame_fk, idpaciente_fk and the test name, and eight
 * literal test names choose the detail table when inserting, reading, updating and deleting.
 * Detail writers take their values from static result classes, not from their arguments, so those
 * classes must already hold the current test's results. Readers turn PostgreSQL array columns back
 * into lists on DAO or model objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Npgsql;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Globalization;
using TelreVex.Model;
using TelreVex.Controller;


namespace TelreVex.DAO
{
    /// <summary>
    /// Data access for exams and their tests. Every method opens its own connection and catches all
    /// exceptions, writing them to the console. Failures never reach the caller: readers return
    /// their default or partly filled value, and writers simply do nothing (InserirProvaAoExame for
    /// an Aldara test returns false).
    /// </summary>
    class ExamesDAO : DataBaseClass
    {
        /// <summary>
        /// Reads the realizador column of one exam by id. It returns string.Empty in three cases:
        /// no row matches, the value is NULL (the String cast throws and is caught), or the query
        /// fails. A caller cannot tell these cases apart from a stored empty string.
        /// </summary>
        public string GetRealizadorExame(int idExame)
        {
            string realizadorExame = string.Empty;

            try
            {
                using (NpgsqlConnection con = new NpgsqlConnection(connString))
                {
                    con.Open();

                    using (NpgsqlCommand cmd = new NpgsqlCommand("select realizador from exames where idexame = " + idExame, con))
                    using (NpgsqlDataReader rdr = cmd.ExecuteReader())
                    {
                        // Only the first row is used; any further rows with the same idexame are
                        // ignored.
                        if (rdr.Read())
                        {
                            realizadorExame = (String)rdr.GetValue(0);
                        }

                        // These Close calls run before the using blocks end. Disposing the reader
                        // and connection afterwards does nothing more, so the order here has no
                        // effect on the result.
                        rdr.Close();
                        con.Close();

                    }
                }
            }
            catch (NpgsqlException ex)
            {
                // NpgsqlException covers connection and server errors. The second catch takes
                // everything else, such as an InvalidCastException raised when a column holds
                // NULL.
                Console.WriteLine(ex.ToString());

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());

            }

            // Initialised to string.Empty above, so the method never returns null.
            return realizadorExame;
        }

        #region Buscar

        /// <summary>
        /// Counts the exams whose dataexame falls in the current calendar month of the local
        /// machine clock. It returns 0 when the month has no exams and also when the query fails.
        /// </summary>
        public long GetCountExamesMes()
        {
            long numeroExamesMes = 0;

            try
            {
                using (NpgsqlConnection con = new NpgsqlConnection(connString))
                {
                    con.Open();

                    // The month bounds come from local time, so the result depends on the client's
                    // clock and time zone, not the server's.
                    DateTime agora = DateTime.Now;
                    DateTime primeiroDia = new DateTime(agora.Year, agora.Month, 1);
                    // In a 31-day month, primeiroDia is day 1 at 00:00. AddMonths(1) gives day 1
                    // of the next month, and one second earlier is day 31 at 23:59:59. For a
                    // 30-day month the same steps end on day 30, and February ends on its own last
                    // day.
                    DateTime ultimoDia = primeiroDia.AddMonths(1).AddSeconds(-1);

                    // Only the date part of each bound goes into the SQL text, as 'yyyy-MM-dd'.
                    // BETWEEN includes both ends, so the range sent runs from day 1 to the last
                    // day of the month.
                    using (NpgsqlCommand cmd = new NpgsqlCommand("select count(idExame) from exames where dataexame BETWEEN '" + primeiroDia.ToString("yyyy-MM-dd") + "' AND '" + ultimoDia.ToString("yyyy-MM-dd") + "'", con))
                    using (NpgsqlDataReader rdr = cmd.ExecuteReader())
                    {
                        if (rdr.Read())
                        {
                            // count() returns a PostgreSQL bigint, which Npgsql hands back as a
                            // long, so the direct cast matches. count never returns NULL, so an
                            // empty month reads as 0.
                            numeroExamesMes = (long)rdr.GetValue(0);
                        }

                        rdr.Close();
                        con.Close();

                    }
                }
            }
            catch (NpgsqlException ex)
            {
                Console.WriteLine(ex.ToString());

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());

            }

            // Stays 0 when the read or the connection fails.
            return numeroExamesMes;
        }

        /// <summary>
        /// Lists one patient's exams as a DataTable with the columns idExame, tipoExame, dataExame,
        /// realizador and solicitante, sorted by idexame in ascending order. On failure the table
        /// returned is the one created here, holding whatever Fill loaded before the error.
        /// </summary>
        public DataTable GetExamesPorIdPaciente(int idPaciente)
        {
            DataTable listaExames = new DataTable();
            try
            {
                using (NpgsqlConnection con = new NpgsqlConnection(connString))
                {
                    con.Open();
                    // idPaciente is put inside quotes. PostgreSQL converts the quoted literal to
                    // the type of idpaciente_fk when comparing.
                    string sql = "Select idExame, tipoExame, dataExame, realizador, solicitante from exames where idpaciente_fk = '" + idPaciente + "' order by idexame";

                    using (NpgsqlDataAdapter da = new NpgsqlDataAdapter(sql, con))
                    {
                        // Fill runs the select on the already open connection and appends every
                        // returned row to listaExames. Columns are created from the result set,
                        // with names as the server returns them.
                        da.Fill(listaExames);
                    }
                    con.Close();
                }
            }
            catch (NpgsqlException ex)
            {
                Console.WriteLine(ex.ToString());

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());

            }
            return listaExames;
        }

        /// <summary>
        /// Builds an Exame from one exames row. Id is set from the argument before any query runs,
        /// so the object returned always carries the requested id. This holds even when no row
        /// matches and every other field keeps its value from the Exame constructor.
        /// </summary>
        public Model.Exame GetExamePorId(int id)
        {
            Model.Exame exame = new Model.Exame();
            exame.Id = id;
            try
            {
                using (NpgsqlConnection con = new NpgsqlConnection(connString))
                {
                    con.Open();
                    // Only these five columns are read. TipoExame, IdPaciente and Responsavel are
                    // not filled by this method.
                    string sql = "Select dataexame, realizador, solicitante, comentariofinal, situacaoCalibracao from exames where idexame = " + id;

                    using (NpgsqlCommand comd = new NpgsqlCommand(sql, con))
                    using (NpgsqlDataReader reader = comd.ExecuteReader())
                    {
                        // Fields are copied in the order below. A NULL in any column makes its
                        // cast throw: the fields copied before it stay set, the rest keep their
                        // defaults, and the partly filled object is still returned.
                        if (reader.Read())
                        {
                            DateTime dataExame = (DateTime)reader["dataexame"];
                            exame.DataExame = dataExame;

                            string realizador = (String)reader["realizador"];
                            exame.Realizador = realizador;

                            string solicitante = (String)reader["solicitante"];
                            exame.Solicitante = solicitante;

                            string comentarioFinal = (String)reader["comentariofinal"];
                            exame.ComentarioFinal = comentarioFinal;

                            // The column situacaoCalibracao is stored in the model property
                            // Situacao, the same property InserirExame writes to that column.
                            string situacao = (String)reader["situacaoCalibracao"];
                            exame.Situacao = situacao;
                        }

                        reader.Close();
                        con.Close();

                    }
                }
            }
            catch (NpgsqlException ex)
            {
                Console.WriteLine(ex.ToString());

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());

            }

            // Returned even after an exception, so callers always receive a non-null Exame.
            return exame;
        }

        /// <summary>
        /// Returns the comentariofinal of one exam. It returns "" when there is no such exam, when
        /// the column is NULL (the cast throws and is caught), or when the query fails.
        /// </summary>
        public string GetComentarioFinalExamePorIdExame(int idExame)
        {
            string comentario = "";
            try
            {
                using (NpgsqlConnection con = new NpgsqlConnection(connString))
                {
                    con.Open();
                    string sql = "select comentariofinal from exames where idexame = " + idExame;

                    using (NpgsqlCommand comd = new NpgsqlCommand(sql, con))
                    using (NpgsqlDataReader reader = comd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            comentario = (String)reader["comentariofinal"];
                        }

                        reader.Close();
                        con.Close();

                    }
                }
            }
            catch (NpgsqlException ex)
            {
                Console.WriteLine(ex.ToString());

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());

            }

            return comentario;
        }

        /// <summary>
        /// For every provas row of the given exam and patient, appends the test name, result text,
        /// altered flag and analysis type to the four lists the caller passes in. The lists are
        /// added to, never cleared, so entries from earlier calls remain in front. Only the summary
        /// columns of provas are read; no signal channels and no detail tables.
        /// </summary>
        public void GetExameAldaraSemSinalPorIdExameIdPacienteTodasProvas(int idExame, int idPaciente,
                                                ref List<string> provas, ref List<string> resultados, ref List<bool> alteracoes,
                                                ref List<string> tipoAnalises)
        {
            try
            {
                using (NpgsqlConnection con = new NpgsqlConnection(connString))
                {
                    // Abrir Conexão
                    con.Open();
                    // string da query
                    string select = "select nomeprova, resultados, provaalterada, tipoanalise from provas where idexame_fk = " + idExame +
                                    " AND idpaciente_fk = " + idPaciente;
                    // The query has no ORDER BY, so rows, and with them the list positions, come
                    // in whatever order the server returns.
                    NpgsqlCommand comd = new NpgsqlCommand(select, con);
                    // ler resultados
                    NpgsqlDataReader reader = comd.ExecuteReader();
                    // Caso tenha algum resultado
                    while (reader.Read())
                    {
                        // adiciona a lista de strings
                        string nomeprova = (string)reader["nomeprova"];
                        // The four lists grow together, one entry per row, so index i in each list
                        // refers to the same test. A NULL in a later column throws after the
                        // earlier lists of that row were extended, and those lists are then one
                        // entry longer than the rest.
                        provas.Add(nomeprova);

                        string res = (String)reader["resultados"];
                        resultados.Add(res);

                        // provaalterada is cast straight to bool, so the column must be a non-NULL
                        // boolean for the row to be read.
                        bool provaalterada = (bool)reader["provaalterada"]; 
                        alteracoes.Add(provaalterada);

                        string tipoanalise = (String)reader["tipoanalise"];
                        tipoAnalises.Add(tipoanalise);
                    }
                    // On success the reader is closed before the connection. On an exception,
                    // disposing the connection at the end of the using block ends both.
                    reader.Close();
                    con.Close();
                }
            }
            catch (NpgsqlException ex)
            {
                Console.WriteLine(ex.ToString());

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());

            }

        }

        /// <summary>
        /// Loads the stored results of the eight Aldara tests for one exam and patient, one DAO
        /// object per test. The list always holds all eight objects in the order nesDAO, nssDAO,
        /// msDAO, rpDAO, roDAO, prpdDAO, caloricaDAO, caloricaGeladaDAO, whether or not a row was
        /// found. Text is assigned only when a row is found, so a test without a row keeps the
        /// DAO's initial Text.
        /// </summary>
        public List<Prova> GetProvasAldaraIdExameIdPaciente(int idExame, int idPaciente)
        {
            List<Prova> provas = new List<Prova>();

            // All eight objects are created before any query so that each one can be returned even
            // when its query fails or finds nothing.
            NistagmoEspontaneoDAO nesDAO = new NistagmoEspontaneoDAO();
            NistagmoSemiEspontaneoDAO nssDAO = new NistagmoSemiEspontaneoDAO();
            MovimentosSacadicosDAO msDAO = new MovimentosSacadicosDAO();
            RastreioPendularDAO rpDAO = new RastreioPendularDAO();
            RastreioOptocineticoDAO roDAO = new RastreioOptocineticoDAO();
            PrpdDAO prpdDAO = new PrpdDAO();
            CaloricaDAO caloricaDAO = new CaloricaDAO();
            CaloricaGeladaDAO caloricaGeladaDAO = new CaloricaGeladaDAO();

            // One connection object is shared by the eight blocks below. Each block opens it and
            // closes it again, both on success and in its catch, so the next block's Open starts
            // from a closed connection. Without the Close in each catch, the following Open would
            // throw because the connection would still be open.
            using (NpgsqlConnection con = new NpgsqlConnection(connString))
            {
                #region NE
                // Each block has its own try. A failure in one test is logged and the remaining
                // tests are still read.
                try
                {
                    // Abrir Conexão
                    con.Open();
                    // string da query
                    string select = "SELECT " +
                        "provas.canal1, provas.canal2, provas.canal3, provas.canalReferencia, provas.times, provas.resultados, provas.provaAlterada, provas.tipoAnalise, "+ 
                        "nistagmo_espontaneo.mediavelocidadesc1, nistagmo_espontaneo.mediavelocidadesc2, nistagmo_espontaneo.mediavelocidadesc3, nistagmo_espontaneo.posicaoInicioNistagmo, nistagmo_espontaneo.posicaoFimNistagmo, nistagmo_espontaneo.direcao, nistagmo_espontaneo.rotina, nistagmo_espontaneo.tempo " +
                        "FROM provas, nistagmo_espontaneo WHERE provas.idexame_fk = nistagmo_espontaneo.idexame_fk AND provas.idpaciente_fk = nistagmo_espontaneo.idpaciente_fk AND provas.nomeprova = 'Nistagmo Espontâneo' AND " +
                         "provas.idexame_fk = " + idExame + " AND provas.idpaciente_fk = " + idPaciente;

                    // Each query joins provas with the test's detail table on both idexame_fk and
                    // idpaciente_fk and filters by the test name. If several rows match, only the
                    // first is used.
                    NpgsqlCommand comd = new NpgsqlCommand(select, con);
                    NpgsqlDataReader reader = comd.ExecuteReader();

                    // A missing row leaves nesDAO untouched here and moves to the retry with the
                    // other spelling below.
                    if (reader.Read())
                    {

                        // Text is set to the unaccented spelling in both branches, so callers see
                        // one name whichever spelling was stored in nomeprova.
                        nesDAO.Text = "Nistagmo Espontâneo";

                        // Array columns arrive as .NET arrays (double[], int[], string[]) and are
                        // copied into lists. A NULL column makes its cast throw; the catch logs it
                        // with the block's tag, and nesDAO keeps whatever fields were set before
                        // the failure.
                        nesDAO.Canal1 = ((double[])reader["canal1"]).ToList();
                        nesDAO.Canal2 = ((double[])reader["canal2"]).ToList();
                        nesDAO.Canal3 = ((double[])reader["canal3"]).ToList();
                        nesDAO.CanalReferencia = ((double[])reader["canalReferencia"]).ToList();
                        nesDAO.Times = ((double[])reader["times"]).ToList();
                        nesDAO.Resultados = (string)reader["resultados"];
                        nesDAO.ProvaAlterada = (bool)reader["provaAlterada"];
                        nesDAO.TipoAnalise = (string)reader["tipoAnalise"];
                        nesDAO.MediaVelocidadesC1 = ((double[])reader["mediavelocidadesc1"]).ToList();
                        nesDAO.MediaVelocidadesC2 = ((double[])reader["mediavelocidadesc2"]).ToList();
                        nesDAO.MediaVelocidadesC3 = ((double[])reader["mediavelocidadesc3"]).ToList();
                        nesDAO.PosicaoInicioNistagmo = ((int[])reader["posicaoInicioNistagmo"]).ToList();
                        nesDAO.PosicaoFimNistagmo = ((int[])reader["posicaoFimNistagmo"]).ToList();
                        nesDAO.Direcao = ((string[])reader["direcao"]).ToList();
                        nesDAO.Rotina = ((string[])reader["rotina"]).ToList();
                        nesDAO.TempoRotina = ((int[])reader["tempo"]).ToList(); 
                    }
                    else
                    {
                        // Npgsql allows only one open reader per connection, so the first reader
                        // must be closed before the second command can run. The retry matches the
                        // test name spelled 'Nistágmo Espontâneo'.
                        reader.Close();

                        comd = new NpgsqlCommand("SELECT " +
                           "provas.canal1, provas.canal2, provas.canal3, provas.canalReferencia, provas.times, provas.resultados, provas.provaAlterada, provas.tipoAnalise, " +
                           "nistagmo_espontaneo.mediavelocidadesc1, nistagmo_espontaneo.mediavelocidadesc2, nistagmo_espontaneo.mediavelocidadesc3, nistagmo_espontaneo.posicaoInicioNistagmo, nistagmo_espontaneo.posicaoFimNistagmo, nistagmo_espontaneo.direcao, nistagmo_espontaneo.rotina, nistagmo_espontaneo.tempo " +
                           "FROM provas, nistagmo_espontaneo WHERE provas.idexame_fk = nistagmo_espontaneo.idexame_fk AND provas.idpaciente_fk = nistagmo_espontaneo.idpaciente_fk AND provas.nomeprova = 'Nistágmo Espontâneo' AND " +
                            "provas.idexame_fk = " + idExame + " AND provas.idpaciente_fk = " + idPaciente, con);

                        // reader now points to the second result; the first one was closed just
                        // above.
                        reader = comd.ExecuteReader();

                        if (reader.Read())
                        {
                            // Filled exactly as in the first branch, so both spellings produce the
                            // same object shape.
                            nesDAO.Text = "Nistagmo Espontâneo";

                            nesDAO.Canal1 = ((double[])reader["canal1"]).ToList();
                            nesDAO.Canal2 = ((double[])reader["canal2"]).ToList();
                            nesDAO.Canal3 = ((double[])reader["canal3"]).ToList();
                            nesDAO.CanalReferencia = ((double[])reader["canalReferencia"]).ToList();
                            nesDAO.Times = ((double[])reader["times"]).ToList();
                            nesDAO.Resultados = (string)reader["resultados"];
                            nesDAO.ProvaAlterada = (bool)reader["provaAlterada"];
                            nesDAO.TipoAnalise = (string)reader["tipoAnalise"];
                            nesDAO.MediaVelocidadesC1 = ((double[])reader["mediavelocidadesc1"]).ToList();
                            nesDAO.MediaVelocidadesC2 = ((double[])reader["mediavelocidadesc2"]).ToList();
                            nesDAO.MediaVelocidadesC3 = ((double[])reader["mediavelocidadesc3"]).ToList();
                            nesDAO.PosicaoInicioNistagmo = ((int[])reader["posicaoInicioNistagmo"]).ToList();
                            nesDAO.PosicaoFimNistagmo = ((int[])reader["posicaoFimNistagmo"]).ToList();
                            nesDAO.Direcao = ((string[])reader["direcao"]).ToList();
                            nesDAO.Rotina = ((string[])reader["rotina"]).ToList();
                            nesDAO.TempoRotina = ((int[])reader["tempo"]).ToList();
                        }
                    }
                    // Closes whichever reader ran last. In the fallback branch that is the second
                    // reader, because the first was already closed.
                    reader.Close();
                    con.Close();
                }
                catch (NpgsqlException ex)
                {
                    // Closing here resets the shared connection for the next block and also ends
                    // any reader left open by a failed cast.
                    con.Close();
                    // The appended tag, here NE, shows in the console output which test block
                    // failed.
                    Console.WriteLine(ex.ToString() + "NE");

                }
                catch (Exception ex)
                {
                    con.Close();
                    Console.WriteLine(ex.ToString() + "NE");

                }
                #endregion
                #region NSE
                // Same two-step lookup as the block above: 'Nistagmo Semi-Espontâneo' is tried
                // first and 'Nistágmo Semi-Espontâneo' second, both reading
                // nistagmo_semi_espontaneo.
                try
                {
                    // Abrir Conexão
                    con.Open();
                    // string da query
                    string select = "SELECT provas.canal1, provas.canal2, provas.canal3, provas.canalReferencia, provas.times, provas.resultados, provas.provaAlterada, provas.tipoAnalise, " +
                    "nistagmo_semi_espontaneo.mediavelocidadesc1, nistagmo_semi_espontaneo.mediavelocidadesc2, nistagmo_semi_espontaneo.mediavelocidadesc3, nistagmo_semi_espontaneo.posicaoInicioNistagmo, nistagmo_semi_espontaneo.posicaoFimNistagmo, "+
                    "nistagmo_semi_espontaneo.direcao, nistagmo_semi_espontaneo.rotina, nistagmo_semi_espontaneo.tempo " +
                    "FROM provas, nistagmo_semi_espontaneo WHERE provas.idexame_fk = nistagmo_semi_espontaneo.idexame_fk AND provas.idpaciente_fk = nistagmo_semi_espontaneo.idpaciente_fk AND provas.nomeprova = 'Nistagmo Semi-Espontâneo' AND "
                     + "provas.idexame_fk = " + idExame + " AND provas.idpaciente_fk = " + idPaciente;

                    NpgsqlCommand comd = new NpgsqlCommand(select, con);
                    NpgsqlDataReader reader = comd.ExecuteReader();

                    if (reader.Read())
                    {

                        // As with nesDAO, Text always takes the unaccented spelling, whichever
                        // spelling the row was found under.
                        nssDAO.Text = "Nistagmo Semi-Espontâneo";

                        nssDAO.Canal1 = ((double[])reader["canal1"]).ToList();
                        nssDAO.Canal2 = ((double[])reader["canal2"]).ToList();
                        nssDAO.Canal3 = ((double[])reader["canal3"]).ToList();
                        nssDAO.CanalReferencia = ((double[])reader["canalReferencia"]).ToList();
                        nssDAO.Times = ((double[])reader["times"]).ToList();
                        nssDAO.Resultados = (string)reader["resultados"];
                        nssDAO.ProvaAlterada = (bool)reader["provaAlterada"];
                        nssDAO.TipoAnalise = (string)reader["tipoAnalise"];
                        nssDAO.MediaVelocidadesC1 = ((double[])reader["mediavelocidadesc1"]).ToList();
                        nssDAO.MediaVelocidadesC2 = ((double[])reader["mediavelocidadesc2"]).ToList();
                        nssDAO.MediaVelocidadesC3 = ((double[])reader["mediavelocidadesc3"]).ToList();
                        nssDAO.PosicaoInicioNistagmo = ((int[])reader["posicaoInicioNistagmo"]).ToList();
                        nssDAO.PosicaoFimNistagmo = ((int[])reader["posicaoFimNistagmo"]).ToList();
                        nssDAO.Direcao = ((string[])reader["direcao"]).ToList();
                        nssDAO.Rotina = ((string[])reader["rotina"]).ToList();
                        nssDAO.TempoRotina = ((int[])reader["tempo"]).ToList();
                    }
                    else
                    {
                        // The first reader must be closed before the retry command can execute on
                        // the same connection.
                        reader.Close();
                        comd = new NpgsqlCommand("SELECT provas.canal1, provas.canal2, provas.canal3, provas.canalReferencia, provas.times, provas.resultados, provas.provaAlterada, provas.tipoAnalise, " +
                            "nistagmo_semi_espontaneo.mediavelocidadesc1, nistagmo_semi_espontaneo.mediavelocidadesc2, nistagmo_semi_espontaneo.mediavelocidadesc3, nistagmo_semi_espontaneo.posicaoInicioNistagmo, nistagmo_semi_espontaneo.posicaoFimNistagmo, " +
                            "nistagmo_semi_espontaneo.direcao, nistagmo_semi_espontaneo.rotina, nistagmo_semi_espontaneo.tempo " +
                            "FROM provas, nistagmo_semi_espontaneo WHERE provas.idexame_fk = nistagmo_semi_espontaneo.idexame_fk AND provas.idpaciente_fk = nistagmo_semi_espontaneo.idpaciente_fk AND provas.nomeprova = 'Nistágmo Semi-Espontâneo' AND "
                             + "provas.idexame_fk = " + idExame + " AND provas.idpaciente_fk = " + idPaciente, con);

                        reader = comd.ExecuteReader();
                        if (reader.Read())
                        {

                            nssDAO.Text = "Nistagmo Semi-Espontâneo";

                            nssDAO.Canal1 = ((double[])reader["canal1"]).ToList();
                            nssDAO.Canal2 = ((double[])reader["canal2"]).ToList();
                            nssDAO.Canal3 = ((double[])reader["canal3"]).ToList();
                            nssDAO.CanalReferencia = ((double[])reader["canalReferencia"]).ToList();
                            nssDAO.Times = ((double[])reader["times"]).ToList();
                            nssDAO.Resultados = (string)reader["resultados"];
                            nssDAO.ProvaAlterada = (bool)reader["provaAlterada"];
                            nssDAO.TipoAnalise = (string)reader["tipoAnalise"];
                            nssDAO.MediaVelocidadesC1 = ((double[])reader["mediavelocidadesc1"]).ToList();
                            nssDAO.MediaVelocidadesC2 = ((double[])reader["mediavelocidadesc2"]).ToList();
                            nssDAO.MediaVelocidadesC3 = ((double[])reader["mediavelocidadesc3"]).ToList();
                            nssDAO.PosicaoInicioNistagmo = ((int[])reader["posicaoInicioNistagmo"]).ToList();
                            nssDAO.PosicaoFimNistagmo = ((int[])reader["posicaoFimNistagmo"]).ToList();
                            nssDAO.Direcao = ((string[])reader["direcao"]).ToList();
                            nssDAO.Rotina = ((string[])reader["rotina"]).ToList();
                            nssDAO.TempoRotina = ((int[])reader["tempo"]).ToList();
                        }
                    }
                    // Closes the last reader used, whether it came from the first query or from
                    // the retry.
                    reader.Close();
                    con.Close();
                }
                catch (NpgsqlException ex)
                {
                    con.Close();
                    Console.WriteLine(ex.ToString() + "NSE");

                }
                catch (Exception ex)
                {
                    con.Close();
                    Console.WriteLine(ex.ToString() + "NSE");

                }
                #endregion
                #region MS
                // Only one spelling is tried for this test. The movimentos_sacadicos columns are
                // single double values, not arrays, so they are cast directly without ToList.
                try
                {
                    // Abrir Conexão
                    con.Open();
                    // string da query
                    string select = "SELECT " +
                        "provas.canal1, provas.canal2, provas.canal3, provas.canalReferencia, provas.times, provas.resultados, provas.provaAlterada, provas.tipoAnalise, " +
                        "movimentos_sacadicos.vacrMaxEsquerda, movimentos_sacadicos.vacrMediaEsquerda, movimentos_sacadicos.precisaoMediaEsquerda, movimentos_sacadicos.latenciaMediaEsquerda, " +
                        "movimentos_sacadicos.vacrMaxDireita, movimentos_sacadicos.vacrMediaDireita, movimentos_sacadicos.precisaoMediaDireita, movimentos_sacadicos.latenciaMediaDireita, movimentos_sacadicos.acertividade " +
                        "FROM provas, movimentos_sacadicos WHERE provas.idexame_fk = movimentos_sacadicos.idexame_fk AND provas.idpaciente_fk = movimentos_sacadicos.idpaciente_fk AND provas.nomeprova = 'Movimentos Sacádicos' AND " +
                         "provas.idexame_fk = " + idExame + " AND provas.idpaciente_fk = " + idPaciente;

                    NpgsqlCommand comd = new NpgsqlCommand(select, con);
                    NpgsqlDataReader reader = comd.ExecuteReader();

                    if (reader.Read())
                    {

                        msDAO.Text = "Movimentos Sacádicos";

                        msDAO.Canal1 = ((double[])reader["canal1"]).ToList();
                        msDAO.Canal2 = ((double[])reader["canal2"]).ToList();
                        msDAO.Canal3 = ((double[])reader["canal3"]).ToList();
                        msDAO.CanalReferencia = ((double[])reader["canalReferencia"]).ToList();
                        msDAO.Times = ((double[])reader["times"]).ToList();
                        msDAO.Resultados = (string)reader["resultados"];
                        msDAO.ProvaAlterada = (bool)reader["provaAlterada"];
                        msDAO.TipoAnalise = (string)reader["tipoAnalise"];
                        // Each of the nine detail values is a plain double. A NULL in any of them
                        // throws, and msDAO keeps the fields assigned before that column.
                        msDAO.VacrMaxEsquerda = (double)reader["vacrMaxEsquerda"];
                        msDAO.VacrMediaEsquerda = (double)reader["vacrMediaEsquerda"];
                        msDAO.PrecisaoMediaEsquerda = (double)reader["precisaoMediaEsquerda"];
                        msDAO.LatenciaMediaEsquerda = (double)reader["latenciaMediaEsquerda"];
                        msDAO.VacrMaxDireita = (double)reader["vacrMaxDireita"];
                        msDAO.VacrMediaDireita = (double)reader["vacrMediaDireita"];
                        msDAO.PrecisaoMediaDireita = (double)reader["precisaoMediaDireita"];
                        msDAO.LatenciaMediaDireita = (double)reader["latenciaMediaDireita"];
                        msDAO.Acertividade = (double)reader["acertividade"];
                    }
                    reader.Close();
                    con.Close();
                }
                catch (NpgsqlException ex)
                {
                    con.Close();
                    Console.WriteLine(ex.ToString() + "MS");

                }
                catch (Exception ex)
                {
                    con.Close();
                    Console.WriteLine(ex.ToString() + "MS");

                }
                #endregion
                #region RP
                // Reads the pendular detail arrays together with rotina and tempo, which hold the
                // routine names and durations InserirProvaAoExame writes next to the measured
                // values.
                try
                {
                    // Abrir Conexão
                    con.Open();
                    // string da query
                    string select = "SELECT " +
                        "provas.canal1, provas.canal2, provas.canal3, provas.canalReferencia, provas.times, provas.resultados, provas.provaAlterada, provas.tipoAnalise, " +
                        "rastreio_pendular.amplitudeEsq, rastreio_pendular.amplitudeDir, rastreio_pendular.ganhoEsq, rastreio_pendular.ganhoDir, rastreio_pendular.frequencia, " +
                        "rastreio_pendular.rotina, rastreio_pendular.tempo " +
                        "FROM provas, rastreio_pendular WHERE provas.idexame_fk = rastreio_pendular.idexame_fk AND provas.idpaciente_fk = rastreio_pendular.idpaciente_fk AND provas.nomeprova = 'Rastreio Pendular' AND " +
                         "provas.idexame_fk = " + idExame + " AND provas.idpaciente_fk = " + idPaciente;

                    NpgsqlCommand comd = new NpgsqlCommand(select, con);
                    NpgsqlDataReader reader = comd.ExecuteReader();

                    if (reader.Read())
                    {

                        rpDAO.Text = "Rastreio Pendular";

                        rpDAO.Canal1 = ((double[])reader["canal1"]).ToList();
                        rpDAO.Canal2 = ((double[])reader["canal2"]).ToList();
                        rpDAO.Canal3 = ((double[])reader["canal3"]).ToList();
                        rpDAO.CanalReferencia = ((double[])reader["canalReferencia"]).ToList();
                        rpDAO.Times = ((double[])reader["times"]).ToList();
                        rpDAO.Resultados = (string)reader["resultados"];
                        rpDAO.ProvaAlterada = (bool)reader["provaAlterada"];
                        rpDAO.TipoAnalise = (string)reader["tipoAnalise"];
                        // Each array has one element per recorded routine, as written by
                        // InserirProvaAoExame, so index i refers to the same routine across these
                        // lists.
                        rpDAO.AmplitudeEsq = ((double[])reader["amplitudeEsq"]).ToList();
                        rpDAO.AmplitudeDir = ((double[])reader["amplitudeDir"]).ToList();
                        rpDAO.GanhoEsq = ((double[])reader["ganhoEsq"]).ToList();
                        rpDAO.GanhoDir = ((double[])reader["ganhoDir"]).ToList();
                        rpDAO.Frequencia = ((double[])reader["frequencia"]).ToList();
                        rpDAO.Rotina = ((string[])reader["rotina"]).ToList();
                        // The column tempo is stored in TempoRotina as a list of ints.
                        rpDAO.TempoRotina = ((int[])reader["tempo"]).ToList();
                    }
                    reader.Close();
                    con.Close();
                }
                catch (NpgsqlException ex)
                {
                    con.Close();
                    Console.WriteLine(ex.ToString() + "RP");

                }
                catch (Exception ex)
                {
                    con.Close();
                    Console.WriteLine(ex.ToString() + "RP");

                }
                #endregion
                #region RO
                // The optocinetico table is joined under the test name 'Rastreio Optocinético'.
                // The accent must match exactly, because the comparison happens in SQL.
                try
                {
                    // Abrir Conexão
                    con.Open();
                    // string da query
                    string select = "SELECT " +
                    "provas.canal1, provas.canal2, provas.canal3, provas.canalReferencia, provas.times, provas.resultados, provas.provaAlterada, provas.tipoAnalise, " +
                    "optocinetico.mediaVelocidades, optocinetico.posicaoInicioNistagmo, optocinetico.posicaoFimNistagmo, optocinetico.ganho, optocinetico.assimetria, " +
                    "optocinetico.direcaoAssimetria, optocinetico.rotina, optocinetico.tempo " +
                    "FROM provas, optocinetico WHERE provas.idexame_fk = optocinetico.idexame_fk AND provas.idpaciente_fk = optocinetico.idpaciente_fk AND provas.nomeprova = 'Rastreio Optocinético' AND " +
                     "provas.idexame_fk = " + idExame + " AND provas.idpaciente_fk = " + idPaciente;

                    NpgsqlCommand comd = new NpgsqlCommand(select, con);
                    NpgsqlDataReader reader = comd.ExecuteReader();

                    if (reader.Read())
                    {

                        roDAO.Text = "Rastreio Optocinético";

                        roDAO.Canal1 = ((double[])reader["canal1"]).ToList();
                        roDAO.Canal2 = ((double[])reader["canal2"]).ToList();
                        roDAO.Canal3 = ((double[])reader["canal3"]).ToList();
                        roDAO.CanalReferencia = ((double[])reader["canalReferencia"]).ToList();
                        roDAO.Times = ((double[])reader["times"]).ToList();
                        roDAO.Resultados = (string)reader["resultados"];
                        roDAO.ProvaAlterada = (bool)reader["provaAlterada"];
                        roDAO.TipoAnalise = (string)reader["tipoAnalise"];
                        // mediaVelocidades, ganho and assimetria are double arrays.
                        // posicaoInicioNistagmo and posicaoFimNistagmo are read as int arrays.
                        roDAO.MediaVelocidades = ((double[])reader["mediaVelocidades"]).ToList();
                        roDAO.PosicaoInicioNistagmo = ((int[])reader["posicaoInicioNistagmo"]).ToList();
                        roDAO.PosicaoFimNistagmo = ((int[])reader["posicaoFimNistagmo"]).ToList();
                        roDAO.Ganho = ((double[])reader["ganho"]).ToList();
                        roDAO.Assimetria = ((double[])reader["assimetria"]).ToList();
                        // direcaoAssimetria is a text array, one direction string per routine.
                        roDAO.DirecaoAssimetria = ((string[])reader["direcaoAssimetria"]).ToList();
                        roDAO.Rotina = ((string[])reader["rotina"]).ToList();
                        roDAO.TempoRotina = ((int[])reader["tempo"]).ToList();
                    }
                    reader.Close();
                    con.Close();
                }
                catch (NpgsqlException ex)
                {
                    con.Close();
                    Console.WriteLine(ex.ToString() + "RO");

                }
                catch (Exception ex)
                {
                    con.Close();
                    Console.WriteLine(ex.ToString() + "RO");

                }
                #endregion
                #region PRPD
                // The test name is matched as 'Prpd' exactly, the same literal that
                // InserirProvaAoExame, EditarResultadoProva and ExcluirProvaExame use.
                try
                {
                    // Abrir Conexão
                    con.Open();
                    // string da query
                    string select = "SELECT " +
                        "provas.canal1, provas.canal2, provas.canal3, provas.canalReferencia, provas.times, provas.resultados, provas.provaAlterada, provas.tipoAnalise, " +
                        "prpd.mediaVelocidadesEsq, prpd.mediaVelocidadesDir, prpd.posicaoInicioNistagmoEsq, prpd.posicaoFimNistagmoEsq, prpd.posicaoInicioNistagmoDir, prpd.posicaoFimNistagmoDir, " +
                        "prpd.assimetria, prpd.direcaoAssimetria, prpd.rotina, prpd.tempo " +
                        "FROM provas, prpd WHERE provas.idexame_fk = prpd.idexame_fk AND provas.idpaciente_fk = prpd.idpaciente_fk AND provas.nomeprova = 'Prpd' AND " +
                         "provas.idexame_fk = " + idExame + " AND provas.idpaciente_fk = " + idPaciente;

                    NpgsqlCommand comd = new NpgsqlCommand(select, con);
                    NpgsqlDataReader reader = comd.ExecuteReader();

                    if (reader.Read())
                    {

                        prpdDAO.Text = "Prpd";

                        prpdDAO.Canal1 = ((double[])reader["canal1"]).ToList();
                        prpdDAO.Canal2 = ((double[])reader["canal2"]).ToList();
                        prpdDAO.Canal3 = ((double[])reader["canal3"]).ToList();
                        prpdDAO.CanalReferencia = ((double[])reader["canalReferencia"]).ToList();
                        prpdDAO.Times = ((double[])reader["times"]).ToList();
                        prpdDAO.Resultados = (string)reader["resultados"];
                        prpdDAO.ProvaAlterada = (bool)reader["provaAlterada"];
                        prpdDAO.TipoAnalise = (string)reader["tipoAnalise"];
                        // Left and right values are kept in separate arrays, each with one element
                        // per routine.
                        prpdDAO.MediaVelocidadesEsq = ((double[])reader["mediaVelocidadesEsq"]).ToList();
                        prpdDAO.MediaVelocidadesDir = ((double[])reader["mediaVelocidadesDir"]).ToList();
                        prpdDAO.PosicaoInicioNistagmoEsq = ((int[])reader["posicaoInicioNistagmoEsq"]).ToList();
                        prpdDAO.PosicaoFimNistagmoEsq = ((int[])reader["posicaoFimNistagmoEsq"]).ToList();
                        prpdDAO.PosicaoInicioNistagmoDir = ((int[])reader["posicaoInicioNistagmoDir"]).ToList();
                        prpdDAO.PosicaoFimNistagmoDir = ((int[])reader["posicaoFimNistagmoDir"]).ToList();
                        // assimetria and direcaoAssimetria hold three entries each when written by
                        // InserirProvaAoExame, independent of the routine count.
                        prpdDAO.Assimetria = ((double[])reader["assimetria"]).ToList();
                        prpdDAO.DirecaoAssimetria = ((string[])reader["direcaoAssimetria"]).ToList();
                        prpdDAO.Rotina = ((string[])reader["rotina"]).ToList();
                        prpdDAO.TempoRotina = ((int[])reader["tempo"]).ToList();
                    }

                    reader.Close();
                    con.Close();
                }
                catch (NpgsqlException ex)
                {
                    con.Close();
                    Console.WriteLine(ex.ToString() + "PRPD");

                }
                catch (Exception ex)
                {
                    con.Close();
                    Console.WriteLine(ex.ToString() + "PRPD");

                }
                #endregion
                #region CAL
                // In calorica, resultadoGeral, assimetria and sugestao are single text values,
                // while the remaining detail columns are arrays.
                try
                {
                    // Abrir Conexão
                    con.Open();
                    // string da query
                    string select = "SELECT " +
                        "provas.canal1, provas.canal2, provas.canal3, provas.canalReferencia, provas.times, provas.resultados, provas.provaAlterada, provas.tipoAnalise, " +
                        "calorica.mediaVelocidades, calorica.posicaoInicioNistagmo, calorica.posicaoFimNistagmo, calorica.direcao, calorica.porcentagemFixacao, " +
                        "calorica.resultadoGeral, calorica.assimetria, calorica.sugestao, calorica.rotina, calorica.tempo " +
                        "FROM provas, calorica WHERE provas.idexame_fk = calorica.idexame_fk AND provas.idpaciente_fk = calorica.idpaciente_fk AND provas.nomeprova = 'Calórica' AND " +
                         "provas.idexame_fk = " + idExame + " AND provas.idpaciente_fk = " + idPaciente;

                    NpgsqlCommand comd = new NpgsqlCommand(select, con);
                    NpgsqlDataReader reader = comd.ExecuteReader();

                    if (reader.Read())
                    {

                        caloricaDAO.Text = "Calórica";

                        caloricaDAO.Canal1 = ((double[])reader["canal1"]).ToList();
                        caloricaDAO.Canal2 = ((double[])reader["canal2"]).ToList();
                        caloricaDAO.Canal3 = ((double[])reader["canal3"]).ToList();
                        caloricaDAO.CanalReferencia = ((double[])reader["canalReferencia"]).ToList();
                        caloricaDAO.Times = ((double[])reader["times"]).ToList();
                        caloricaDAO.Resultados = (string)reader["resultados"];
                        caloricaDAO.ProvaAlterada = (bool)reader["provaAlterada"];
                        caloricaDAO.TipoAnalise = (string)reader["tipoAnalise"];
                        caloricaDAO.MediaVelocidades = ((double[])reader["mediaVelocidades"]).ToList();
                        caloricaDAO.PosicaoInicioNistagmo = ((int[])reader["posicaoInicioNistagmo"]).ToList();
                        caloricaDAO.PosicaoFimNistagmo = ((int[])reader["posicaoFimNistagmo"]).ToList();
                        caloricaDAO.Direcao = ((string[])reader["direcao"]).ToList();
                        caloricaDAO.PorcentagemFixacao = ((double[])reader["porcentagemFixacao"]).ToList();
                        // These three text columns are cast to string. A NULL stops the block here
                        // and leaves the later fields, such as Rotina, unset.
                        caloricaDAO.ResultadoGeral = (string)reader["resultadoGeral"];
                        caloricaDAO.Assimetria = (string)reader["assimetria"];
                        caloricaDAO.Sugestao = (string)reader["sugestao"];
                        caloricaDAO.Rotina = ((string[])reader["rotina"]).ToList();
                        caloricaDAO.TempoRotina = ((int[])reader["tempo"]).ToList();
                    }
                    reader.Close();
                    con.Close();
                }
                catch (NpgsqlException ex)
                {
                    con.Close();
                    Console.WriteLine(ex.ToString() + "CAL");

                }
                catch (Exception ex)
                {
                    con.Close();
                    Console.WriteLine(ex.ToString() + "CAL");

                }
                #endregion
                #region CALG
                // Reads calorica_gelada, which has no text summary columns; its fixation array
                // holds two values when written by InserirProvaAoExame.
                try
                {
                    // Abrir Conexão
                    con.Open();
                    // string da query
                    string select = "SELECT " +
                    "provas.canal1, provas.canal2, provas.canal3, provas.canalReferencia, provas.times, provas.resultados, provas.provaAlterada, provas.tipoAnalise, " +
                    "calorica_gelada.mediaVelocidades, calorica_gelada.posicaoInicioNistagmo, calorica_gelada.posicaoFimNistagmo, calorica_gelada.direcao, calorica_gelada.porcentagemFixacao, " +
                    "calorica_gelada.rotina, calorica_gelada.tempo " +
                    "FROM provas, calorica_gelada WHERE provas.idexame_fk = calorica_gelada.idexame_fk AND provas.idpaciente_fk = calorica_gelada.idpaciente_fk AND provas.nomeprova = 'Calórica Gelada' AND " +
                     "provas.idexame_fk = " + idExame + " AND provas.idpaciente_fk = " + idPaciente;

                    NpgsqlCommand comd = new NpgsqlCommand(select, con);
                    NpgsqlDataReader reader = comd.ExecuteReader();

                    if (reader.Read())
                    {

                        caloricaGeladaDAO.Text = "Calórica Gelada";

                        caloricaGeladaDAO.Canal1 = ((double[])reader["canal1"]).ToList();
                        caloricaGeladaDAO.Canal2 = ((double[])reader["canal2"]).ToList();
                        caloricaGeladaDAO.Canal3 = ((double[])reader["canal3"]).ToList();
                        caloricaGeladaDAO.CanalReferencia = ((double[])reader["canalReferencia"]).ToList();
                        caloricaGeladaDAO.Times = ((double[])reader["times"]).ToList();
                        caloricaGeladaDAO.Resultados = (string)reader["resultados"];
                        caloricaGeladaDAO.ProvaAlterada = (bool)reader["provaAlterada"];
                        caloricaGeladaDAO.TipoAnalise = (string)reader["tipoAnalise"];
                        // Array lengths follow the routine count recorded for this test.
                        caloricaGeladaDAO.MediaVelocidades = ((double[])reader["mediaVelocidades"]).ToList();
                        caloricaGeladaDAO.PosicaoInicioNistagmo = ((int[])reader["posicaoInicioNistagmo"]).ToList();
                        caloricaGeladaDAO.PosicaoFimNistagmo = ((int[])reader["posicaoFimNistagmo"]).ToList();
                        caloricaGeladaDAO.Direcao = ((string[])reader["direcao"]).ToList();
                        caloricaGeladaDAO.PorcentagemFixacao = ((double[])reader["porcentagemFixacao"]).ToList();
                        caloricaGeladaDAO.Rotina = ((string[])reader["rotina"]).ToList();
                        caloricaGeladaDAO.TempoRotina = ((int[])reader["tempo"]).ToList();
                    }
                    reader.Close();
                    con.Close();
                }
                catch (NpgsqlException ex)
                {
                    con.Close();
                    Console.WriteLine(ex.ToString() + "CALG");

                }
                catch (Exception ex)
                {
                    con.Close();
                    Console.WriteLine(ex.ToString() + "CALG");

                }
                #endregion
            }

            // Every object is added whether or not its block succeeded. Callers get a list of
            // exactly eight and must tell found tests apart from defaults themselves.
            provas.Add(nesDAO);
            provas.Add(nssDAO);
            provas.Add(msDAO);
            provas.Add(rpDAO);
            provas.Add(roDAO);
            provas.Add(prpdDAO);
            provas.Add(caloricaDAO);
            provas.Add(caloricaGeladaDAO);

            return provas;
        }
        #endregion

        #region Exames Tabela
        /// <summary>
        /// Inserts one exames row. IdPaciente, the formatted date and TipoExame are placed in the
        /// SQL text. The five text fields go as parameters, with null replaced by "" so those
        /// columns receive empty strings rather than NULL. The generated idexame is not read back
        /// or returned.
        /// </summary>
        public void InserirExame(Exame exame)
        {
            try
            {
                using (NpgsqlConnection con = new NpgsqlConnection(connString))
                {
                    con.Open();
                    // DataExame is formatted as an ISO date and time, which PostgreSQL reads the
                    // same way under any DateStyle setting.
                    string sql = String.Format("Insert Into exames(idpaciente_fk, dataexame, tipoexame, realizador, responsavel, solicitante, comentariofinal, situacaocalibracao) " +
                        "values('{0}','{1}','{2}',@realizador,@responsavel,@solicitante,@comentariofinal,@situacaocalibracao)",
                                                exame.IdPaciente, exame.DataExame.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), exame.TipoExame);

                    // The parameter names match the @names in the values list; Npgsql binds them
                    // by name.
                    using (NpgsqlCommand comd = new NpgsqlCommand(sql, con))
                    {
                        // The cast to object lets ?? replace a null string with ""; AddWithValue
                        // then sends a text parameter.
                        comd.Parameters.AddWithValue("realizador", (object)exame.Realizador ?? "");
                        comd.Parameters.AddWithValue("responsavel", (object)exame.Responsavel ?? "");
                        comd.Parameters.AddWithValue("solicitante", (object)exame.Solicitante ?? "");
                        comd.Parameters.AddWithValue("comentariofinal", (object)exame.ComentarioFinal ?? "");
                        comd.Parameters.AddWithValue("situacaocalibracao", (object)exame.Situacao ?? "");
                        comd.ExecuteNonQuery();
                    }

                    con.Close();
                }
            }
            catch (NpgsqlException ex)
            {
                Console.WriteLine(ex.ToString());

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());

            }
        }

        /// <summary>
        /// Deletes the exames row with this id in a single statement. No provas, provasHit or
        /// detail rows are deleted by this method.
        /// </summary>
        public void ExcluirExame(int idExame)
        {

            try
            {
                using (NpgsqlConnection con = new NpgsqlConnection(connString))
                {
                    con.Open();
                    // The id is written as a quoted literal, which PostgreSQL converts to the type
                    // of idexame. When no row has this id, nothing is deleted and nothing is
                    // reported.
                    string sql = String.Format("Delete From exames Where idexame = '{0}'", idExame);

                    using (NpgsqlCommand comd = new NpgsqlCommand(sql, con))
                    {
                        comd.ExecuteNonQuery();
                    }
                    con.Close();
                }
            }
            catch (NpgsqlException ex)
            {
                Console.WriteLine(ex.ToString());

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());

            }
        }
        #endregion

        #region Provas Tabela
        /// <summary>
        /// Inserts the provas row for a test, then one row in that test's detail table. The detail
        /// values come from the static result classes, such as NistagmoEspontaneo.rotinas, not from
        /// the prova argument. Those classes must hold this test's results when the method is
        /// called. Both rows are written in one transaction: when either insert fails, neither is
        /// kept and the method returns false.
        /// </summary>
        public bool InserirProvaAoExame(Prova prova, int idExame, int idPaciente)
        {
            try
            {
                // Settings are read before the connection opens. The durations stored in each
                // detail row's tempo column come from these settings, not from the recorded
                // signal.
                ConfiguracoesAldara configuracoes = new ConfiguracoesAldara();

                using (NpgsqlConnection con = new NpgsqlConnection(connString))
                {
                    con.Open();
                    // Npgsql ties the transaction to the connection, so the commands below run
                    // inside it even though they are not given it explicitly. Nothing is visible
                    // to other sessions until Commit.
                    NpgsqlTransaction transacao = con.BeginTransaction();

                    // Vetor em C# precisa ser convertido em String no formato JSON para Inserir no Banco                                   
                    string canal1 = JsonConvert.SerializeObject(prova.Canal1);
                    // JsonConvert writes a list of doubles as a JSON array such as [1.5,2.0],
                    // using invariant decimal points. Written after the word ARRAY, this becomes
                    // the PostgreSQL array constructor ARRAY[1.5,2.0].
                    string canal2 = JsonConvert.SerializeObject(prova.Canal2);
                    string canal3 = JsonConvert.SerializeObject(prova.Canal3);
                    string canalReferencia = JsonConvert.SerializeObject(prova.CanalReferencia);
                    string times = JsonConvert.SerializeObject(prova.Times);

                    // The provas insert and the detail insert below commit together. If the second
                    // fails, closing the connection rolls the provas row back.
                    string sql = string.Format("Insert Into provas(nomeprova,idexame_fk,idpaciente_fk,canal1,canal2,canal3,canalreferencia,times,tempo,resultados,provaalterada,tipoanalise) " +
                    "values(@nomeprova,'{0}','{1}',ARRAY{2},ARRAY{3},ARRAY{4},ARRAY{5},ARRAY{6},'{7}',@resultados,'{8}',@tipoanalise)",
                                            idExame, idPaciente, canal1, canal2, canal3, canalReferencia, times, prova.Tempo, prova.ProvaAlterada);

                    // Only nomeprova, resultados and tipoanalise go as parameters. The ids, the
                    // five arrays, Tempo and ProvaAlterada are formatted into the text;
                    // ProvaAlterada becomes True or False, which PostgreSQL accepts as boolean
                    // input.
                    using (NpgsqlCommand comd = new NpgsqlCommand(sql, con))
                    {
                        comd.Parameters.AddWithValue("nomeprova", (object)prova.Text ?? "");
                        comd.Parameters.AddWithValue("resultados", (object)prova.Resultados ?? "");
                        comd.Parameters.AddWithValue("tipoanalise", (object)prova.TipoAnalise ?? "");

                        // This first insert runs before the detail SQL is even built, so a failure
                        // while collecting detail values also ends in the catch and leaves nothing
                        // committed.
                        comd.ExecuteNonQuery();
                    }

                    // sql and parametros are reset here and then filled by exactly one of the
                    // branches below, chosen by prova.Text. Only the Calórica branch adds
                    // parameters; the other branches place every value in the SQL text.
                    sql = "";
                    List<NpgsqlParameter> parametros = new List<NpgsqlParameter>();

                    #region NistagmoEspontaneo
                    // The names are compared ordinally, accents included. They must match exactly
                    // the names used in GetProvasAldaraIdExameIdPaciente and ExcluirProvaExame.
                    if (string.Equals(prova.Text, "Nistagmo Espontâneo"))
                    {

                        // Each entry of NistagmoEspontaneo.rotinas adds one element to every
                        // array. All arrays in the row therefore have rotinas.Count elements, and
                        // index i refers to the same routine throughout.
                        List<double> mediaVelocidadesC1 = new List<double>();
                        List<double> mediaVelocidadesC2 = new List<double>();
                        List<double> mediaVelocidadesC3 = new List<double>();
                        List<double> posicaoInicioNistagmo = new List<double>();
                        List<double> posicaoFimNistagmo = new List<double>();
                        List<string> direcao = new List<string>();

                        for (int i = 0; i < NistagmoEspontaneo.rotinas.Count; i++)
                        {
                            mediaVelocidadesC1.Add(NistagmoEspontaneo.rotinas[i].mediaVelocidadeCanal1);
                            mediaVelocidadesC2.Add(NistagmoEspontaneo.rotinas[i].mediaVelocidadeCanal2);
                            mediaVelocidadesC3.Add(NistagmoEspontaneo.rotinas[i].mediaVelocidadeCanal3);
                            posicaoInicioNistagmo.Add(NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento);
                            posicaoFimNistagmo.Add(NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento);
                            // An empty direction is stored as NA, so the direcao array keeps the
                            // same length as the others and holds no empty strings.
                            if (NistagmoEspontaneo.rotinas[i].direcao != "")
                            {
                                direcao.Add(NistagmoEspontaneo.rotinas[i].direcao);
                            }
                            else
                                direcao.Add("NA");
                        }

                        // Start and end positions are collected as doubles in this branch, so they
                        // serialize with decimal points, such as 12.0.
                        string vc1 = JsonConvert.SerializeObject(mediaVelocidadesC1);
                        string vc2 = JsonConvert.SerializeObject(mediaVelocidadesC2);
                        string vc3 = JsonConvert.SerializeObject(mediaVelocidadesC3);
                        string pmi = JsonConvert.SerializeObject(posicaoInicioNistagmo);
                        string pmf = JsonConvert.SerializeObject(posicaoFimNistagmo);

                        // Builds a comma-separated list of quoted strings for ARRAY[...]. With
                        // entries X and Y, i=0 appends 'X', and i=1 appends 'Y', giving 'X','Y'.
                        // With no entries, dir stays empty.
                        string dir = "";
                        for (int i = 0; i < direcao.Count; i++)
                        {
                            dir += "'";
                            dir += direcao[i];
                            if (i < (direcao.Count - 1))
                                dir += "',";
                            else
                                dir += "'";
                        }

                        // Two durations in this order, one per setting. The list does not depend
                        // on how many routines were recorded.
                        List<int> listaTempos = new List<int>();
                        listaTempos.Add(configuracoes.TempoNistagmoOA);
                        listaTempos.Add(configuracoes.TempoNistagmoOF);

                        // Same quoting as dir, using each routine's Text as the stored routine
                        // name.
                        string rotina = "";
                        for (int i = 0; i < NistagmoEspontaneo.rotinas.Count; i++)
                        {
                            rotina += "'";
                            rotina += NistagmoEspontaneo.rotinas[i].Text;
                            if (i < (NistagmoEspontaneo.rotinas.Count - 1))
                                rotina += "',";
                            else
                                rotina += "'";
                        }

                        // A list of ints serializes without decimals, such as [30,30], and becomes
                        // an integer ARRAY.
                        string tempo = JsonConvert.SerializeObject(listaTempos);


                        // Two kinds of insertion are mixed here. dir and rotina are concatenated
                        // into the format string before Format runs, while {0} to {7} are filled
                        // by Format itself.
                        sql = string.Format("Insert Into nistagmo_espontaneo(idexame_fk, idpaciente_fk, mediaVelocidadesC1, mediaVelocidadesC2, mediaVelocidadesC3, posicaoInicioNistagmo, posicaoFimNistagmo, direcao, rotina, tempo) " +
                                            "values('{0}','{1}',ARRAY{2},ARRAY{3},ARRAY{4},ARRAY{5},ARRAY{6},ARRAY[" + dir + "], ARRAY[" + rotina + "], ARRAY{7})", idExame, idPaciente, vc1, vc2, vc3, pmi, pmf, tempo);
                    }
                    #endregion
                    #region NistagmoSemiEspontaneo
                    else if (string.Equals(prova.Text, "Nistagmo Semi-Espontâneo"))
                    {

                        List<double> mediaVelocidadesC1 = new List<double>();
                        List<double> mediaVelocidadesC2 = new List<double>();
                        List<double> mediaVelocidadesC3 = new List<double>();
                        List<double> posicaoInicioNistagmo = new List<double>();
                        List<double> posicaoFimNistagmo = new List<double>();
                        List<string> direcao = new List<string>();

                        for (int i = 0; i < NistagmoSemiEspontaneo.rotinas.Count; i++)
                        {
                            mediaVelocidadesC1.Add(NistagmoSemiEspontaneo.rotinas[i].mediaVelocidadeCanal1);
                            mediaVelocidadesC2.Add(NistagmoSemiEspontaneo.rotinas[i].mediaVelocidadeCanal2);
                            mediaVelocidadesC3.Add(NistagmoSemiEspontaneo.rotinas[i].mediaVelocidadeCanal3);
                            posicaoInicioNistagmo.Add(NistagmoSemiEspontaneo.rotinas[i].posicaoInicioMelhorBatimento);
                            posicaoFimNistagmo.Add(NistagmoSemiEspontaneo.rotinas[i].posicaoFimMelhorBatimento);
                            if (NistagmoSemiEspontaneo.rotinas[i].direcao != "")
                            {
                                direcao.Add(NistagmoSemiEspontaneo.rotinas[i].direcao);
                            }
                            else
                                direcao.Add("NA");
                        }

                        string vc1 = JsonConvert.SerializeObject(mediaVelocidadesC1);
                        string vc2 = JsonConvert.SerializeObject(mediaVelocidadesC2);
                        string vc3 = JsonConvert.SerializeObject(mediaVelocidadesC3);
                        string pmi = JsonConvert.SerializeObject(posicaoInicioNistagmo);
                        string pmf = JsonConvert.SerializeObject(posicaoFimNistagmo);

                        string dir = "";
                        for (int i = 0; i < direcao.Count; i++)
                        {
                            dir += "'";
                            dir += direcao[i];
                            if (i < (direcao.Count - 1))
                                dir += "',";
                            else
                                dir += "'";
                        }

                        List<int> listaTempos = new List<int>();
                        // TempoNistagmoSemi is split into four equal integer parts, and integer
                        // division drops the remainder. For example, 30 gives four entries of 7,
                        // which add up to 28.
                        listaTempos.Add(configuracoes.TempoNistagmoSemi / 4);
                        listaTempos.Add(configuracoes.TempoNistagmoSemi / 4);
                        listaTempos.Add(configuracoes.TempoNistagmoSemi / 4);
                        listaTempos.Add(configuracoes.TempoNistagmoSemi / 4);

                        string rotina = "";
                        for (int i = 0; i < NistagmoSemiEspontaneo.rotinas.Count; i++)
                        {
                            rotina += "'";
                            rotina += NistagmoSemiEspontaneo.rotinas[i].Text;
                            if (i < (NistagmoSemiEspontaneo.rotinas.Count - 1))
                                rotina += "',";
                            else
                                rotina += "'";
                        }

                        // The four entries serialize as an int JSON array, for example [7,7,7,7].
                        string tempo = JsonConvert.SerializeObject(listaTempos);


                        sql = String.Format("Insert Into nistagmo_semi_espontaneo(idexame_fk, idpaciente_fk, mediaVelocidadesC1, mediaVelocidadesC2, mediaVelocidadesC3, posicaoInicioNistagmo, posicaoFimNistagmo, direcao, rotina, tempo) " +
                        "values('{0}','{1}',ARRAY{2},ARRAY{3},ARRAY{4},ARRAY{5},ARRAY{6},ARRAY[" + dir + "], ARRAY[" + rotina + "], ARRAY{7})", idExame, idPaciente, vc1, vc2, vc3, pmi, pmf, tempo);
                    }

                    #endregion
                    #region MS
                    else if (string.Equals(prova.Text, "Movimentos Sacádicos"))
                    {
                        // No arrays in this branch: the nine single results come from static
                        // fields of MovimentosSacadicos. Format N with the en-US culture writes a
                        // '.' decimal separator and two decimal places whatever the machine's
                        // culture, so 3.14159 becomes "3.14" and stored values are rounded to
                        // hundredths.
                        sql = String.Format("Insert Into movimentos_sacadicos(idexame_fk, idpaciente_fk,  vacrMaxEsquerda, vacrMediaEsquerda, precisaoMediaEsquerda, latenciaMediaEsquerda, vacrMaxDireita, vacrMediaDireita, precisaoMediaDireita, latenciaMediaDireita, acertividade) " +
                        "values('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}')", idExame, idPaciente, MovimentosSacadicos.vacrMaxEsquerda.ToString("N", CultureInfo.CreateSpecificCulture("en-US")),
                                                MovimentosSacadicos.vacrMediaEsquerda.ToString("N", CultureInfo.CreateSpecificCulture("en-US")),
                                                MovimentosSacadicos.precisaoMediaEsquerda.ToString("N", CultureInfo.CreateSpecificCulture("en-US")),
                                                MovimentosSacadicos.latenciaMediaEsquerda.ToString("N", CultureInfo.CreateSpecificCulture("en-US")),
                                                MovimentosSacadicos.vacrMaxDireita.ToString("N", CultureInfo.CreateSpecificCulture("en-US")),
                                                MovimentosSacadicos.vacrMediaDireita.ToString("N", CultureInfo.CreateSpecificCulture("en-US")),
                                                MovimentosSacadicos.precisaoMediaDireita.ToString("N", CultureInfo.CreateSpecificCulture("en-US")),
                                                MovimentosSacadicos.latenciaMediaDireita.ToString("N", CultureInfo.CreateSpecificCulture("en-US")),
                                                MovimentosSacadicos.acertividade.ToString("N", CultureInfo.CreateSpecificCulture("en-US")));
                    }
                    #endregion
                    #region RastreioPendular
                    else if (string.Equals(prova.Text, "Rastreio Pendular"))
                    {

                        // Five arrays, each with one element per RastreioPendular routine, kept in
                        // routine order.
                        List<double> amplitudeEsq = new List<double>();
                        List<double> amplitudeDir = new List<double>();
                        List<double> ganhoEsq = new List<double>();
                        List<double> ganhoDir = new List<double>();
                        List<double> frequenciaDominante = new List<double>();

                        for (int i = 0; i < RastreioPendular.rotinas.Count; i++)
                        {
                            amplitudeEsq.Add(RastreioPendular.rotinas[i].amplitudeEsq);
                            amplitudeDir.Add(RastreioPendular.rotinas[i].amplitudeDir);
                            ganhoEsq.Add(RastreioPendular.rotinas[i].ganhoEsq);
                            ganhoDir.Add(RastreioPendular.rotinas[i].ganhoDir);
                            frequenciaDominante.Add(RastreioPendular.rotinas[i].frequenciaDominante);
                        }

                        string vamplitudeEsq = JsonConvert.SerializeObject(amplitudeEsq);
                        string vamplitudeDir = JsonConvert.SerializeObject(amplitudeDir);
                        string vganhoEsq = JsonConvert.SerializeObject(ganhoEsq);
                        string vganhoDir = JsonConvert.SerializeObject(ganhoDir);
                        string vfrequenciaDominante = JsonConvert.SerializeObject(frequenciaDominante);

                        List<int> listaTempos = new List<int>();

                        // With Amplitude2PendularCheck set, TempoPendular is split into two
                        // integer halves, so 25 gives [12,12]. Otherwise a single entry holds the
                        // whole time.
                        if (configuracoes.Amplitude2PendularCheck == true)
                        {
                            listaTempos.Add(configuracoes.TempoPendular / 2);
                            listaTempos.Add(configuracoes.TempoPendular / 2);
                        }
                        else
                        {
                            listaTempos.Add(configuracoes.TempoPendular);
                        }

                        // Routine names are quoted and joined the same way as in the branches
                        // above.
                        string rotina = "";
                        for (int i = 0; i < RastreioPendular.rotinas.Count; i++)
                        {
                            rotina += "'";
                            rotina += RastreioPendular.rotinas[i].Text;
                            if (i < (RastreioPendular.rotinas.Count - 1))
                                rotina += "',";
                            else
                                rotina += "'";
                        }
                        string tempo = JsonConvert.SerializeObject(listaTempos);


                        sql = String.Format("Insert Into rastreio_pendular(idexame_fk, idpaciente_fk, amplitudeEsq , amplitudeDir, ganhoEsq, ganhoDir, frequencia, rotina, tempo) " +
                        "values('{0}','{1}',ARRAY{2},ARRAY{3},ARRAY{4},ARRAY{5},ARRAY{6}, ARRAY[" + rotina + "], ARRAY{7})", idExame, idPaciente,
                                                vamplitudeEsq, vamplitudeDir, vganhoEsq, vganhoDir, vfrequenciaDominante, tempo);
                    }

                    #endregion
                    #region RO
                    else if (string.Equals(prova.Text, "Rastreio Optocinético"))
                    {

                        // Start and end positions are collected as ints in this branch, so they
                        // serialize without decimals.
                        List<double> mediaVelocidades = new List<double>();
                        List<int> pivi = new List<int>();
                        List<int> pivf = new List<int>();
                        List<double> ganho = new List<double>();
                        List<double> assimetria = new List<double>();
                        List<string> direcaoAssimetria = new List<string>();

                        for (int i = 0; i < RastreioOptocinetico.rotinas.Count; i++)
                        {
                            mediaVelocidades.Add(RastreioOptocinetico.rotinas[i].mediaVelocidade);
                            pivi.Add(RastreioOptocinetico.rotinas[i].posicaoInicioMelhorBatimento);
                            pivf.Add(RastreioOptocinetico.rotinas[i].posicaoFimMelhorBatimento);
                            ganho.Add(RastreioOptocinetico.rotinas[i].ganho);
                            assimetria.Add(RastreioOptocinetico.rotinas[i].assimetria);
                            direcaoAssimetria.Add(RastreioOptocinetico.rotinas[i].direcaoAssimetria);
                        }

                        string vmediaVelocidades = JsonConvert.SerializeObject(mediaVelocidades);
                        string vpivi = JsonConvert.SerializeObject(pivi);
                        string vpivf = JsonConvert.SerializeObject(pivf);
                        string vganho = JsonConvert.SerializeObject(ganho);
                        string vassimetria = JsonConvert.SerializeObject(assimetria);
                        // The asymmetry directions are quoted and joined like the other text
                        // arrays, one entry per routine.
                        string vdirecaoAssimetria = "";
                        for (int i = 0; i < direcaoAssimetria.Count; i++)
                        {
                            vdirecaoAssimetria += "'";
                            vdirecaoAssimetria += direcaoAssimetria[i];
                            if (i < (direcaoAssimetria.Count - 1))
                                vdirecaoAssimetria += "',";
                            else
                                vdirecaoAssimetria += "'";
                        }

                        List<int> listaTempos = new List<int>();

                        // Amplitude2OptoCheck chooses between four quarters and two halves of
                        // TempoOpto, with integer division. For example, 40 gives [10,10,10,10] or
                        // [20,20], and 42 gives [10,10,10,10] or [21,21].
                        if (configuracoes.Amplitude2OptoCheck == true)
                        {
                            listaTempos.Add(configuracoes.TempoOpto / 4);
                            listaTempos.Add(configuracoes.TempoOpto / 4);
                            listaTempos.Add(configuracoes.TempoOpto / 4);
                            listaTempos.Add(configuracoes.TempoOpto / 4);
                        }
                        else
                        {
                            listaTempos.Add(configuracoes.TempoOpto / 2);
                            listaTempos.Add(configuracoes.TempoOpto / 2);
                        }

                        string rotina = "";
                        for (int i = 0; i < RastreioOptocinetico.rotinas.Count; i++)
                        {
                            rotina += "'";
                            rotina += RastreioOptocinetico.rotinas[i].Text;
                            if (i < (RastreioOptocinetico.rotinas.Count - 1))
                                rotina += "',";
                            else
                                rotina += "'";
                        }

                        string tempo = JsonConvert.SerializeObject(listaTempos);

                        sql = String.Format("Insert Into optocinetico(idexame_fk, idpaciente_fk, mediaVelocidades , posicaoInicioNistagmo, posicaoFimNistagmo, ganho, assimetria, direcaoAssimetria, rotina, tempo) " +
                        "values('{0}','{1}',ARRAY{2},ARRAY{3},ARRAY{4},ARRAY{5},ARRAY{6},ARRAY[" + vdirecaoAssimetria + "], ARRAY[" + rotina + "], ARRAY{7})", idExame, idPaciente,
                                                vmediaVelocidades, vpivi, vpivf, vganho, vassimetria, tempo);
                    }
                    #endregion
                    #region PRPDs
                    else if (string.Equals(prova.Text, "Prpd"))
                    {
                        List<double> mediaVelocidadesEsq = new List<double>();
                        List<double> mediaVelocidadesDir = new List<double>();
                        List<int> posicaoInicioNistagmoEsq = new List<int>();
                        List<int> posicaoFimNistagmoEsq = new List<int>();
                        List<int> posicaoInicioNistagmoDir = new List<int>();
                        List<int> posicaoFimNistagmoDir = new List<int>();
                        // The three assimetria values and the three direcaoAssimetria values come
                        // from separate static fields of Prpd, not from the routines. These two
                        // arrays therefore always have three elements, whatever rotinas.Count is.
                        List<double> assimetria = new List<double>() { Prpd.assimetriaCL, Prpd.assimetriaCEEsqCDDir, Prpd.assimetriaCEDirCDEsq };
                        List<string> direcaoAssimetria = new List<string>() { Prpd.direcaoAssimetriaCL, Prpd.direcaoAssimetriaCEEsqCDDir, Prpd.direcaoAssimetriaCEDirCDEsq };

                        // Per-routine values fill six lists, keeping left and right apart.
                        for (int i = 0; i < Prpd.rotinas.Count; i++)
                        {
                            mediaVelocidadesEsq.Add(Prpd.rotinas[i].mediaVelocidadeEsq);
                            mediaVelocidadesDir.Add(Prpd.rotinas[i].mediaVelocidadeDir);
                            posicaoInicioNistagmoEsq.Add(Prpd.rotinas[i].posicaoInicioMelhorBatimentoEsq);
                            posicaoFimNistagmoEsq.Add(Prpd.rotinas[i].posicaoFimMelhorBatimentoEsq);
                            posicaoInicioNistagmoDir.Add(Prpd.rotinas[i].posicaoInicioMelhorBatimentoDir);
                            posicaoFimNistagmoDir.Add(Prpd.rotinas[i].posicaoFimMelhorBatimentoDir);
                        }

                        string vmediaVelocidadesEsq = JsonConvert.SerializeObject(mediaVelocidadesEsq);
                        string vmediaVelocidadesDir = JsonConvert.SerializeObject(mediaVelocidadesDir);
                        string vposicaoInicioNistagmoEsq = JsonConvert.SerializeObject(posicaoInicioNistagmoEsq);
                        string vposicaoFimNistagmoEsq = JsonConvert.SerializeObject(posicaoFimNistagmoEsq);
                        string vposicaoInicioNistagmoDir = JsonConvert.SerializeObject(posicaoInicioNistagmoDir);
                        string vposicaoFimNistagmoDir = JsonConvert.SerializeObject(posicaoFimNistagmoDir);
                        string vassimetria = JsonConvert.SerializeObject(assimetria);
                        string vdirecaoAssimetria = "";
                        for (int i = 0; i < direcaoAssimetria.Count; i++)
                        {
                            vdirecaoAssimetria += "'";
                            vdirecaoAssimetria += direcaoAssimetria[i];
                            if (i < (direcaoAssimetria.Count - 1))
                                vdirecaoAssimetria += "',";
                            else
                                vdirecaoAssimetria += "'";
                        }

                        // Six fixed durations that alternate TempoPrpdPre and TempoPrpdRotacao,
                        // three of each, independent of how many routines were recorded.
                        List<int> listaTempos = new List<int>() { configuracoes.TempoPrpdPre, configuracoes.TempoPrpdRotacao, configuracoes.TempoPrpdPre, configuracoes.TempoPrpdRotacao, configuracoes.TempoPrpdPre, configuracoes.TempoPrpdRotacao };

                        string rotina = "";
                        for (int i = 0; i < Prpd.rotinas.Count; i++)
                        {
                            rotina += "'";
                            rotina += Prpd.rotinas[i].Text;
                            if (i < (Prpd.rotinas.Count - 1))
                                rotina += "',";
                            else
                                rotina += "'";
                        }

                        string tempo = JsonConvert.SerializeObject(listaTempos);

                        sql = String.Format("Insert Into prpd(idexame_fk, idpaciente_fk, mediaVelocidadesEsq, mediaVelocidadesDir, posicaoInicioNistagmoEsq, posicaoFimNistagmoEsq, posicaoInicioNistagmoDir, posicaoFimNistagmoDir, assimetria, direcaoAssimetria, rotina, tempo) " +
                                            "values('{0}','{1}',ARRAY{2},ARRAY{3},ARRAY{4},ARRAY{5},ARRAY{6},ARRAY{7},ARRAY{8},ARRAY[" + vdirecaoAssimetria + "], ARRAY[" + rotina + "], ARRAY{9})", idExame, idPaciente,
                                                    vmediaVelocidadesEsq, vmediaVelocidadesDir, vposicaoInicioNistagmoEsq, vposicaoFimNistagmoEsq, vposicaoInicioNistagmoDir, vposicaoFimNistagmoDir, vassimetria, tempo);
                    }
                    #endregion
                    #region Calorica
                    else if (string.Equals(prova.Text, "Calórica"))
                    {
                        List<double> mediaVelocidades = new List<double>();
                        List<int> posicaoInicioNistagmo = new List<int>();
                        List<int> posicaoFimNistagmo = new List<int>();
                        List<string> direcao = new List<string>();
                        // porcentagemFixacao always holds four values, in the order ODQ, OEQ, OEF,
                        // ODF, taken from static fields of Calorica.
                        List<double> porcentagemFixacao = new List<double>() { Calorica.porcentagemFixacaoODQ, Calorica.porcentagemFixacaoOEQ, Calorica.porcentagemFixacaoOEF, Calorica.porcentagemFixacaoODF };

                        for (int i = 0; i < Calorica.rotinas.Count; i++)
                        {
                            mediaVelocidades.Add(Calorica.rotinas[i].mediaVelocidade);
                            posicaoInicioNistagmo.Add(Calorica.rotinas[i].posicaoInicioMelhorBatimento);
                            posicaoFimNistagmo.Add(Calorica.rotinas[i].posicaoFimMelhorBatimento);
                            // Directions are stored as recorded; no NA substitution happens in
                            // this branch.
                            direcao.Add(Calorica.rotinas[i].direcao);
                        }

                        string vmediaVelocidades = JsonConvert.SerializeObject(mediaVelocidades);
                        string vposicaoInicioNistagmo = JsonConvert.SerializeObject(posicaoInicioNistagmo);
                        string vposicaoFimNistagmo = JsonConvert.SerializeObject(posicaoFimNistagmo);
                        string vporcentagemFixacao = JsonConvert.SerializeObject(porcentagemFixacao);
                        string vdirecao = "";
                        for (int i = 0; i < direcao.Count; i++)
                        {
                            vdirecao += "'";
                            vdirecao += direcao[i];
                            if (i < (direcao.Count - 1))
                                vdirecao += "',";
                            else
                                vdirecao += "'";
                        }

                        // These three single values are sent as parameters, added after the SQL is
                        // built, so a null one becomes an empty string.
                        string vresultadoGeral = Calorica.resultadoGeral;
                        string vassimetria = Calorica.assimetria;
                        string vsugestao = Calorica.sugestao;

                        List<int> listaTempos = new List<int>();

                        // Thirteen durations: TempoCaloricaPre first, then four groups of 0,
                        // TempoCaloricaPos and TempoCaloricaFixacao.
                        listaTempos.Add(configuracoes.TempoCaloricaPre);
                        listaTempos.Add(0);
                        listaTempos.Add(configuracoes.TempoCaloricaPos);
                        listaTempos.Add(configuracoes.TempoCaloricaFixacao);
                        listaTempos.Add(0);
                        listaTempos.Add(configuracoes.TempoCaloricaPos);
                        listaTempos.Add(configuracoes.TempoCaloricaFixacao);
                        listaTempos.Add(0);
                        listaTempos.Add(configuracoes.TempoCaloricaPos);
                        listaTempos.Add(configuracoes.TempoCaloricaFixacao);
                        listaTempos.Add(0);
                        listaTempos.Add(configuracoes.TempoCaloricaPos);
                        listaTempos.Add(configuracoes.TempoCaloricaFixacao);

                        string rotina = "";
                        for (int i = 0; i < Calorica.rotinas.Count; i++)
                        {
                            rotina += "'";
                            rotina += Calorica.rotinas[i].Text;
                            if (i < (Calorica.rotinas.Count - 1))
                                rotina += "',";
                            else
                                rotina += "'";
                        }

                        string tempo = JsonConvert.SerializeObject(listaTempos);

                        sql = String.Format("Insert Into calorica(idexame_fk, idpaciente_fk, mediaVelocidades , posicaoInicioNistagmo, posicaoFimNistagmo, direcao, porcentagemFixacao, resultadoGeral, assimetria, sugestao, rotina, tempo) " +
                                            "values('{0}','{1}',ARRAY{2},ARRAY{3},ARRAY{4},ARRAY[" + vdirecao + "],ARRAY{5},@resultadoGeral,@assimetria,@sugestao, ARRAY[" + rotina + "], ARRAY{6})", idExame, idPaciente,
                                                    vmediaVelocidades, vposicaoInicioNistagmo, vposicaoFimNistagmo, vporcentagemFixacao, tempo);

                        // The names match @resultadoGeral, @assimetria and @sugestao in the SQL
                        // above. The parameters are attached to the command only when it runs at
                        // the end of the method.
                        parametros.Add(new NpgsqlParameter("resultadoGeral", (object)vresultadoGeral ?? ""));
                        parametros.Add(new NpgsqlParameter("assimetria", (object)vassimetria ?? ""));
                        parametros.Add(new NpgsqlParameter("sugestao", (object)vsugestao ?? ""));
                    }
                    #endregion
                    #region CaloricaGelada
                    else if (string.Equals(prova.Text, "Calórica Gelada"))
                    {
                        List<double> mediaVelocidades = new List<double>();
                        List<int> posicaoInicioNistagmo = new List<int>();
                        List<int> posicaoFimNistagmo = new List<int>();
                        List<string> direcao = new List<string>();
                        // Two fixation values, OEG first and ODG second.
                        List<double> porcentagemFixacao = new List<double>() { CaloricaGelada.porcentagemFixacaoOEG, CaloricaGelada.porcentagemFixacaoODG };

                        for (int i = 0; i < CaloricaGelada.rotinas.Count; i++)
                        {
                            mediaVelocidades.Add(CaloricaGelada.rotinas[i].mediaVelocidade);
                            posicaoInicioNistagmo.Add(CaloricaGelada.rotinas[i].posicaoInicioMelhorBatimento);
                            posicaoFimNistagmo.Add(CaloricaGelada.rotinas[i].posicaoFimMelhorBatimento);
                            direcao.Add(CaloricaGelada.rotinas[i].direcao);
                        }

                        string vmediaVelocidades = JsonConvert.SerializeObject(mediaVelocidades);
                        string vposicaoInicioNistagmo = JsonConvert.SerializeObject(posicaoInicioNistagmo);
                        string vposicaoFimNistagmo = JsonConvert.SerializeObject(posicaoFimNistagmo);
                        string vporcentagemFixacao = JsonConvert.SerializeObject(porcentagemFixacao);
                        string vdirecao = "";
                        for (int i = 0; i < direcao.Count; i++)
                        {
                            vdirecao += "'";
                            vdirecao += direcao[i];
                            if (i < (direcao.Count - 1))
                                vdirecao += "',";
                            else
                                vdirecao += "'";
                        }
                        List<int> listaTempos = new List<int>();

                        // The durations follow the routine count: 3 routines give one group of 0,
                        // Pos and Fixacao, and 6 give two groups. Any other count leaves
                        // listaTempos empty.
                        if (CaloricaGelada.rotinas.Count == 3)
                        {
                            listaTempos.Add(0);
                            listaTempos.Add(configuracoes.TempoCaloricaPos);
                            listaTempos.Add(configuracoes.TempoCaloricaFixacao);
                        }
                        else if (CaloricaGelada.rotinas.Count == 6)
                        {
                            listaTempos.Add(0);
                            listaTempos.Add(configuracoes.TempoCaloricaPos);
                            listaTempos.Add(configuracoes.TempoCaloricaFixacao);
                            listaTempos.Add(0);
                            listaTempos.Add(configuracoes.TempoCaloricaPos);
                            listaTempos.Add(configuracoes.TempoCaloricaFixacao);
                        }

                        string rotina = "";
                        for (int i = 0; i < CaloricaGelada.rotinas.Count; i++)
                        {
                            rotina += "'";
                            rotina += CaloricaGelada.rotinas[i].Text;
                            if (i < (CaloricaGelada.rotinas.Count - 1))
                                rotina += "',";
                            else
                                rotina += "'";
                        }

                        string tempo = JsonConvert.SerializeObject(listaTempos);


                        sql = String.Format("Insert Into calorica_gelada(idexame_fk, idpaciente_fk, mediaVelocidades , posicaoInicioNistagmo, posicaoFimNistagmo, direcao, porcentagemFixacao, rotina, tempo) " +
                                            "values('{0}','{1}',ARRAY{2},ARRAY{3},ARRAY{4},ARRAY[" + vdirecao + "],ARRAY{5}, ARRAY[" + rotina + "], ARRAY{6})", idExame, idPaciente,
                                                    vmediaVelocidades, vposicaoInicioNistagmo, vposicaoFimNistagmo, vporcentagemFixacao, tempo);
                    }
                    #endregion

                    // Runs the detail insert chosen above on the same connection, so it belongs to
                    // the open transaction.
                    using (NpgsqlCommand comd = new NpgsqlCommand(sql, con))
                    {
                        comd.Parameters.AddRange(parametros.ToArray());
                        comd.ExecuteNonQuery();
                    }
                    // Reached only when both inserts succeeded. An exception skips Commit, and the
                    // provas row is not kept.
                    transacao.Commit();
                    con.Close();
                }
                // true is returned only after Commit has run.
                return true;
            }
            catch (NpgsqlException ex)
            {
                Console.WriteLine(ex.ToString());

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());

            }
            // Reached only through one of the catch blocks.
            return false;
        }

        /// <summary>
        /// Stores one ProvaHit as a single provasHit row. Each per-hit signal list is packed into a
        /// two-dimensional array, one row per hit and 400 columns, serialized to nested JSON and
        /// written as a two-dimensional PostgreSQL array. The averages are written as en-US
        /// N-formatted numbers. No transaction is used and nothing is returned; failures are only
        /// logged.
        /// </summary>
        public void InserirProvaAoExame(ProvaHit prova, int idExame, int idPaciente)
        {

            try
            {
                using (NpgsqlConnection con = new NpgsqlConnection(connString))
                {
                    con.Open();

                    // Vetor em C# precisa ser convertido em String no formato JSON para Inserir no Banco

                    double[,] doubles = new double[prova.hits.Count, 400];

                    // colocar todos os vetores em um so
                    for (int i = 0; i < prova.hits.Count; i++)//hits
                    {
                        // Lists shorter than 400 leave the remaining cells at 0. For example, 250
                        // samples fill columns 0 to 249 and columns 250 to 399 stay 0. A list
                        // longer than 400 makes the index throw; the catch logs it, and nothing is
                        // inserted.
                        int j = 0;
                        while (j < prova.hits[i].velocidadesResultante.Count)//hit.velocidadesResultante
                        {
                            doubles[i, j] = prova.hits[i].velocidadesResultante[j];
                            j++;
                        }
                    }
                    // JsonConvert writes a double[,] as nested arrays, one inner array per hit,
                    // such as [[0.1,0.2],[0.3,0.4]]. After ARRAY this becomes a two-dimensional
                    // PostgreSQL array.
                    string velocidadesResultante = JsonConvert.SerializeObject(doubles);

                    // A fresh zero-filled array is allocated for each signal, so values from the
                    // previous signal cannot carry over into the padding of shorter rows.
                    doubles = new double[prova.hits.Count, 400];

                    for (int i = 0; i < prova.hits.Count; i++)//hits
                    {
                        int j = 0;
                        while (j < prova.hits[i].velocidadesOlhoEsquerdo.Count)
                        {
                            doubles[i, j] = prova.hits[i].velocidadesOlhoEsquerdo[j];
                            j++;
                        }
                    }

                    string velocidadesOlhoEsq = JsonConvert.SerializeObject(doubles);

                    doubles = new double[prova.hits.Count, 400];

                    for (int i = 0; i < prova.hits.Count; i++)//hits
                    {
                        int j = 0;
                        while (j < prova.hits[i].velocidadesOlhoDireito.Count)
                        {
                            doubles[i, j] = prova.hits[i].velocidadesOlhoDireito[j];
                            j++;
                        }
                    }

                    string velocidadesOlhoDir = JsonConvert.SerializeObject(doubles);

                    doubles = new double[prova.hits.Count, 400];

                    for (int i = 0; i < prova.hits.Count; i++)//hits
                    {
                        int j = 0;
                        while (j < prova.hits[i].velocidadesHead.Count)
                        {
                            doubles[i, j] = prova.hits[i].velocidadesHead[j];
                            j++;
                        }
                    }

                    string canalVelocidadeHead = JsonConvert.SerializeObject(doubles);

                    doubles = new double[prova.hits.Count, 400];

                    for (int i = 0; i < prova.hits.Count; i++)//hits
                    {
                        int j = 0;
                        while (j < prova.hits[i].times.Count)
                        {
                            doubles[i, j] = prova.hits[i].times[j];
                            j++;
                        }
                    }

                    string times = JsonConvert.SerializeObject(doubles);

                    // One int per hit. The same variable is reused for each of the five index
                    // columns below, with a new array allocated each time.
                    int[] indexCorretivasResultanteArray = new int[prova.hits.Count];

                    for (int i = 0; i < prova.hits.Count; i++)
                    {
                        indexCorretivasResultanteArray[i] = prova.hits[i].indexCorretivaResultante;
                    }

                    // The first index array holds indexCorretivaResultante for every hit, in hit
                    // order.
                    string indexCorretivasResultante = JsonConvert.SerializeObject(indexCorretivasResultanteArray);

                    indexCorretivasResultanteArray = new int[prova.hits.Count];

                    for (int i = 0; i < prova.hits.Count; i++)
                    {
                        indexCorretivasResultanteArray[i] = prova.hits[i].indexCorretivasOlhoEsq;
                    }

                    string indexCorretivasOlhoEsq = JsonConvert.SerializeObject(indexCorretivasResultanteArray);

                    indexCorretivasResultanteArray = new int[prova.hits.Count];

                    for (int i = 0; i < prova.hits.Count; i++)
                    {
                        indexCorretivasResultanteArray[i] = prova.hits[i].indexCorretivasOlhoDir;
                    }

                    string indexCorretivasOlhoDir = JsonConvert.SerializeObject(indexCorretivasResultanteArray);

                    indexCorretivasResultanteArray = new int[prova.hits.Count];

                    for (int i = 0; i < prova.hits.Count; i++)
                    {
                        indexCorretivasResultanteArray[i] = prova.hits[i].indexMaxHead;
                    }

                    string indexVelocidadesMaxHead = JsonConvert.SerializeObject(indexCorretivasResultanteArray);

                    indexCorretivasResultanteArray = new int[prova.hits.Count];

                    for (int i = 0; i < prova.hits.Count; i++)
                    {
                        indexCorretivasResultanteArray[i] = prova.hits[i].indexMaxOlhos;
                    }

                    string indexVelocidadesMaxResultante = JsonConvert.SerializeObject(indexCorretivasResultanteArray);

                    // In the format below, {2} to {6} and {12} to {16} are the serialized arrays,
                    // {7} to {11}, {17} and {18} are doubles rounded to two decimals by the N
                    // format, and {19} is quantidadeSacadas written as an integer.
                    string sql = String.Format("Insert Into provasHit(nomeprova,idexame_fk,idpaciente_fk,resultanteVelocidade,olhoEsqVelocidade,olhoDirVelocidade,canalVelocidadeHead,times,velocidademediaresultante,velocidadeMediaHead,ganhoMedio,assimetriaMedia,desvioPadrao,indexCorretivasResultante,indexCorretivasOlhoEsq,indexCorretivasOlhoDir,indexVelocidadesMaxHead,indexVelocidadesMaxResultante,latenciaMediaSacadas,velocidadeMediaSacadas,quantidadeSacadas) " +
                    "values(@nomeprova,'{0}','{1}',ARRAY{2},ARRAY{3},ARRAY{4},ARRAY{5},ARRAY{6},'{7}','{8}','{9}','{10}','{11}',ARRAY{12},ARRAY{13},ARRAY{14},ARRAY{15},ARRAY{16},'{17}','{18}','{19}')",
                                            idExame, idPaciente, velocidadesResultante, velocidadesOlhoEsq, velocidadesOlhoDir, canalVelocidadeHead, times, prova.velocidadeMediaResultante.ToString("N", CultureInfo.CreateSpecificCulture("en-US")),
                                            prova.velocidadeMediaHead.ToString("N", CultureInfo.CreateSpecificCulture("en-US")), prova.ganhoMedio.ToString("N", CultureInfo.CreateSpecificCulture("en-US")), prova.assimetriaMedia.ToString("N", CultureInfo.CreateSpecificCulture("en-US")), prova.desvioPadrao.ToString("N", CultureInfo.CreateSpecificCulture("en-US")),
                                            indexCorretivasResultante, indexCorretivasOlhoEsq, indexCorretivasOlhoDir, indexVelocidadesMaxHead, indexVelocidadesMaxResultante,
                                            prova.latenciaMediaSacadas.ToString("N", CultureInfo.CreateSpecificCulture("en-US")), prova.velocidadeMediaSacadas.ToString("N", CultureInfo.CreateSpecificCulture("en-US")), prova.quantidadeSacadas);

                    using (NpgsqlCommand comd = new NpgsqlCommand(sql, con))
                    {
                        // Only the test name goes as a parameter; every other value is already in
                        // the SQL text.
                        comd.Parameters.AddWithValue("nomeprova", (object)prova.Text ?? "");
                        comd.ExecuteNonQuery();
                    }

                    con.Close();
                }
            }
            catch (NpgsqlException ex)
            {
                Console.WriteLine(ex.ToString());

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());

            }
        }

        /// <summary>
        /// Overwrites assimetriaMedia on every provasHit row matching the exam, patient and test
        /// name; no row is created when none matches. The N format rounds the value to two
        /// decimals, so 12.3456 is stored as 12.35.
        /// </summary>
        public void EditarResultadoAssimetria(string prova, int idExame, int idPaciente, double assimetria)
        {
            try
            {
                using (NpgsqlConnection con = new NpgsqlConnection(connString))
                {
                    con.Open();
                    // The format call has no placeholders. The asymmetry and ids are concatenated
                    // in, and only nomeprova is a parameter.
                    string sql = String.Format("Update provasHit Set assimetriaMedia = '" + assimetria.ToString("N", CultureInfo.CreateSpecificCulture("en-US")) +
                                                "' Where idexame_fk = '" + idExame + "' AND idpaciente_fk = '" + idPaciente + "' AND nomeprova = @nomeprova");

                    using (NpgsqlCommand comd = new NpgsqlCommand(sql, con))
                    {
                        comd.Parameters.AddWithValue("nomeprova", (object)prova ?? "");
                        comd.ExecuteNonQuery();
                    }
                    con.Close();
                }
            }
            catch (NpgsqlException ex)
            {
                Console.WriteLine(ex.ToString());

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());

            }
        }

        /// <summary>
        /// Updates resultados, provaalterada and tipoanalise of a test in provas, then rewrites its
        /// detail row from the same static result classes that InserirProvaAoExame reads. No
        /// transaction is used, so if the detail update fails, the provas update has already taken
        /// effect. The rotina and tempo columns are left unchanged.
        /// </summary>
        public void EditarResultadoProva(Prova prova, int idExame, int idPaciente)
        {
            try
            {
                using (NpgsqlConnection con = new NpgsqlConnection(connString))
                {
                    con.Open();
                    // ProvaAlterada.ToString() yields True or False, which PostgreSQL reads as a
                    // boolean.
                    string sql = String.Format("Update provas Set resultados = @resultados, provaalterada = '" + prova.ProvaAlterada.ToString() + "', tipoanalise = @tipoanalise" +
                                                " Where idexame_fk = '" + idExame + "' AND idpaciente_fk = '" + idPaciente + "' AND nomeprova = @nomeprova");

                    using (NpgsqlCommand comd = new NpgsqlCommand(sql, con))
                    {
                        comd.Parameters.AddWithValue("resultados", (object)prova.Resultados ?? "");
                        comd.Parameters.AddWithValue("tipoanalise", (object)prova.TipoAnalise ?? "");
                        comd.Parameters.AddWithValue("nomeprova", (object)prova.Text ?? "");
                        comd.ExecuteNonQuery();
                    }

                    // Only the Calórica branch adds parameters; the other branches put every value
                    // in the SQL text.
                    sql = "";
                    List<NpgsqlParameter> parametros = new List<NpgsqlParameter>();

                    #region Nitagmo_Espontaneo
                    // The names are the same literals that InserirProvaAoExame compares with, so a
                    // test inserted under one of them is updated here.
                    if (string.Equals(prova.Text, "Nistagmo Espontâneo"))
                    {

                        List<double> mediaVelocidadesC1 = new List<double>();
                        List<double> mediaVelocidadesC2 = new List<double>();
                        List<double> mediaVelocidadesC3 = new List<double>();
                        List<double> posicaoInicioNistagmo = new List<double>();
                        List<double> posicaoFimNistagmo = new List<double>();
                        List<string> direcao = new List<string>();

                        for (int i = 0; i < NistagmoEspontaneo.rotinas.Count; i++)
                        {
                            mediaVelocidadesC1.Add(NistagmoEspontaneo.rotinas[i].mediaVelocidadeCanal1);
                            mediaVelocidadesC2.Add(NistagmoEspontaneo.rotinas[i].mediaVelocidadeCanal2);
                            mediaVelocidadesC3.Add(NistagmoEspontaneo.rotinas[i].mediaVelocidadeCanal3);
                            posicaoInicioNistagmo.Add(NistagmoEspontaneo.rotinas[i].posicaoInicioMelhorBatimento);
                            posicaoFimNistagmo.Add(NistagmoEspontaneo.rotinas[i].posicaoFimMelhorBatimento);
                            // Directions are copied as recorded, with no NA substitution in this
                            // method.
                            direcao.Add(NistagmoEspontaneo.rotinas[i].direcao);
                        }

                        string vc1 = JsonConvert.SerializeObject(mediaVelocidadesC1);
                        string vc2 = JsonConvert.SerializeObject(mediaVelocidadesC2);
                        string vc3 = JsonConvert.SerializeObject(mediaVelocidadesC3);
                        string pmi = JsonConvert.SerializeObject(posicaoInicioNistagmo);
                        string pmf = JsonConvert.SerializeObject(posicaoFimNistagmo);

                        string dir = "";
                        for (int i = 0; i < direcao.Count; i++)
                        {
                            dir += "'";
                            dir += direcao[i];
                            if (i < (direcao.Count - 1))
                                dir += "',";
                            else
                                dir += "'";
                        }

                        // The detail update matches only the two ids, not the test name, so every
                        // nistagmo_espontaneo row of this exam and patient receives the new
                        // arrays.
                        sql = "Update nistagmo_espontaneo set mediaVelocidadesC1 = ARRAY" + vc1 + ", mediaVelocidadesC2 = ARRAY" + vc2 + ", mediaVelocidadesC3 = ARRAY" + vc3 + ", posicaoInicioNistagmo = ARRAY" +
                            pmi + ", posicaoFimNistagmo = ARRAY" + pmf + ", direcao = ARRAY[" + dir + "] where idexame_fk = '" + idExame + "' AND idpaciente_fk = '" + idPaciente + "'";
                    }
                    #endregion
                    #region NistagmoSemiEspontaneo
                    else if (string.Equals(prova.Text, "Nistagmo Semi-Espontâneo"))
                    {

                        List<double> mediaVelocidadesC1 = new List<double>();
                        List<double> mediaVelocidadesC2 = new List<double>();
                        List<double> mediaVelocidadesC3 = new List<double>();
                        List<double> posicaoInicioNistagmo = new List<double>();
                        List<double> posicaoFimNistagmo = new List<double>();
                        List<string> direcao = new List<string>();

                        for (int i = 0; i < NistagmoSemiEspontaneo.rotinas.Count; i++)
                        {
                            mediaVelocidadesC1.Add(NistagmoSemiEspontaneo.rotinas[i].mediaVelocidadeCanal1);
                            mediaVelocidadesC2.Add(NistagmoSemiEspontaneo.rotinas[i].mediaVelocidadeCanal2);
                            mediaVelocidadesC3.Add(NistagmoSemiEspontaneo.rotinas[i].mediaVelocidadeCanal3);
                            posicaoInicioNistagmo.Add(NistagmoSemiEspontaneo.rotinas[i].posicaoInicioMelhorBatimento);
                            posicaoFimNistagmo.Add(NistagmoSemiEspontaneo.rotinas[i].posicaoFimMelhorBatimento);
                            direcao.Add(NistagmoSemiEspontaneo.rotinas[i].direcao);
                        }

                        string vc1 = JsonConvert.SerializeObject(mediaVelocidadesC1);
                        string vc2 = JsonConvert.SerializeObject(mediaVelocidadesC2);
                        string vc3 = JsonConvert.SerializeObject(mediaVelocidadesC3);
                        string pmi = JsonConvert.SerializeObject(posicaoInicioNistagmo);
                        string pmf = JsonConvert.SerializeObject(posicaoFimNistagmo);

                        string dir = "";
                        for (int i = 0; i < direcao.Count; i++)
                        {
                            dir += "'";
                            dir += direcao[i];
                            if (i < (direcao.Count - 1))
                                dir += "',";
                            else
                                dir += "'";
                        }

                        sql = "Update nistagmo_semi_espontaneo set mediaVelocidadesC1 = ARRAY" + vc1 + ", mediaVelocidadesC2 = ARRAY" + vc2 + ", mediaVelocidadesC3 = ARRAY" + vc3 + ", posicaoInicioNistagmo = ARRAY" +
                            pmi + ", posicaoFimNistagmo = ARRAY" + pmf + ", direcao = ARRAY[" + dir + "] where idexame_fk = '" + idExame + "' AND idpaciente_fk = '" + idPaciente + "'";
                    }
                    #endregion
                    #region MS
                    else if (string.Equals(prova.Text, "Movimentos Sacádicos"))
                    {
                        // Uses the same en-US two-decimal formatting as the insert, so values are
                        // again rounded to hundredths.
                        sql = String.Format("Update movimentos_sacadicos Set vacrMaxEsquerda  = '{0}', vacrMediaEsquerda  = '{1}', precisaoMediaEsquerda  = '{2}', latenciaMediaEsquerda  = '{3}', vacrMaxDireita  = '{4}', vacrMediaDireita  = '{5}', precisaoMediaDireita  = '{6}', latenciaMediaDireita  = '{7}', acertividade  = '{8}' Where idexame_fk = '" + idExame + "' AND idpaciente_fk = '" + idPaciente + "'",
                                                MovimentosSacadicos.vacrMaxEsquerda.ToString("N", CultureInfo.CreateSpecificCulture("en-US")),
                                                MovimentosSacadicos.vacrMediaEsquerda.ToString("N", CultureInfo.CreateSpecificCulture("en-US")),
                                                MovimentosSacadicos.precisaoMediaEsquerda.ToString("N", CultureInfo.CreateSpecificCulture("en-US")),
                                                MovimentosSacadicos.latenciaMediaEsquerda.ToString("N", CultureInfo.CreateSpecificCulture("en-US")),
                                                MovimentosSacadicos.vacrMaxDireita.ToString("N", CultureInfo.CreateSpecificCulture("en-US")),
                                                MovimentosSacadicos.vacrMediaDireita.ToString("N", CultureInfo.CreateSpecificCulture("en-US")),
                                                MovimentosSacadicos.precisaoMediaDireita.ToString("N", CultureInfo.CreateSpecificCulture("en-US")),
                                                MovimentosSacadicos.latenciaMediaDireita.ToString("N", CultureInfo.CreateSpecificCulture("en-US")),
                                                MovimentosSacadicos.acertividade.ToString("N", CultureInfo.CreateSpecificCulture("en-US")));
                    }
                    #endregion
                    #region RP
                    else if (string.Equals(prova.Text, "Rastreio Pendular"))
                    {
                        List<double> amplitudeEsq = new List<double>();
                        List<double> amplitudeDir = new List<double>();
                        List<double> ganhoEsq = new List<double>();
                        List<double> ganhoDir = new List<double>();
                        List<double> frequenciaDominante = new List<double>();

                        for (int i = 0; i < RastreioPendular.rotinas.Count; i++)
                        {
                            amplitudeEsq.Add(RastreioPendular.rotinas[i].amplitudeEsq);
                            amplitudeDir.Add(RastreioPendular.rotinas[i].amplitudeDir);
                            ganhoEsq.Add(RastreioPendular.rotinas[i].ganhoEsq);
                            ganhoDir.Add(RastreioPendular.rotinas[i].ganhoDir);
                            frequenciaDominante.Add(RastreioPendular.rotinas[i].frequenciaDominante);
                        }

                        string vamplitudeEsq = JsonConvert.SerializeObject(amplitudeEsq);
                        string vamplitudeDir = JsonConvert.SerializeObject(amplitudeDir);
                        string vganhoEsq = JsonConvert.SerializeObject(ganhoEsq);
                        string vganhoDir = JsonConvert.SerializeObject(ganhoDir);
                        string vfrequenciaDominante = JsonConvert.SerializeObject(frequenciaDominante);

                        // Only the five measured arrays are replaced; the routine names and
                        // durations stay as first inserted.
                        sql = "Update rastreio_pendular set amplitudeEsq = ARRAY" + vamplitudeEsq + ", amplitudeDir = ARRAY" + vamplitudeDir + ", ganhoEsq = ARRAY" + vganhoEsq + ", ganhoDir = ARRAY" + vganhoDir + ", frequencia = ARRAY" + vfrequenciaDominante +
                            " where idexame_fk = '" + idExame + "' AND idpaciente_fk = '" + idPaciente + "'";
                    }
                    #endregion
                    #region RO
                    else if (string.Equals(prova.Text, "Rastreio Optocinético"))
                    {
                        List<double> mediaVelocidades = new List<double>();
                        List<int> pivi = new List<int>();
                        List<int> pivf = new List<int>();
                        List<double> ganho = new List<double>();
                        List<double> assimetria = new List<double>();
                        List<string> direcaoAssimetria = new List<string>();

                        for (int i = 0; i < RastreioOptocinetico.rotinas.Count; i++)
                        {
                            mediaVelocidades.Add(RastreioOptocinetico.rotinas[i].mediaVelocidade);
                            pivi.Add(RastreioOptocinetico.rotinas[i].posicaoInicioMelhorBatimento);
                            pivf.Add(RastreioOptocinetico.rotinas[i].posicaoFimMelhorBatimento);
                            ganho.Add(RastreioOptocinetico.rotinas[i].ganho);
                            assimetria.Add(RastreioOptocinetico.rotinas[i].assimetria);
                            direcaoAssimetria.Add(RastreioOptocinetico.rotinas[i].direcaoAssimetria);
                        }

                        string vmediaVelocidades = JsonConvert.SerializeObject(mediaVelocidades);
                        string vpivi = JsonConvert.SerializeObject(pivi);
                        string vpivf = JsonConvert.SerializeObject(pivf);
                        string vganho = JsonConvert.SerializeObject(ganho);
                        string vassimetria = JsonConvert.SerializeObject(assimetria);
                        string vdirecaoAssimetria = "";

                        for (int i = 0; i < direcaoAssimetria.Count; i++)
                        {
                            vdirecaoAssimetria += "'";
                            vdirecaoAssimetria += direcaoAssimetria[i];
                            if (i < (direcaoAssimetria.Count - 1))
                                vdirecaoAssimetria += "',";
                            else
                                vdirecaoAssimetria += "'";
                        }


                        // Replaces the six per-routine arrays of optocinetico for this exam and
                        // patient.
                        sql = "Update optocinetico set mediaVelocidades = ARRAY" + vmediaVelocidades + ", posicaoInicioNistagmo = ARRAY" + vpivi + ", posicaoFimNistagmo = ARRAY" + vpivf + ", ganho = ARRAY" + vganho +
                            ", assimetria = ARRAY" + vassimetria + ", direcaoAssimetria = ARRAY[" + vdirecaoAssimetria + "] where idexame_fk = '" + idExame + "' AND idpaciente_fk = '" + idPaciente + "'";
                    }
                    #endregion
                    #region PRPDs
                    else if (string.Equals(prova.Text, "Prpd"))
                    {
                        List<double> mediaVelocidadesEsq = new List<double>();
                        List<double> mediaVelocidadesDir = new List<double>();
                        List<int> posicaoInicioNistagmoEsq = new List<int>();
                        List<int> posicaoFimNistagmoEsq = new List<int>();
                        List<int> posicaoInicioNistagmoDir = new List<int>();
                        List<int> posicaoFimNistagmoDir = new List<int>();
                        // Taken from Prpd's static fields, as on insert, so the update again
                        // writes exactly three entries.
                        List<double> assimetria = new List<double>() { Prpd.assimetriaCL, Prpd.assimetriaCEEsqCDDir, Prpd.assimetriaCEDirCDEsq };
                        List<string> direcaoAssimetria = new List<string>() { Prpd.direcaoAssimetriaCL, Prpd.direcaoAssimetriaCEEsqCDDir, Prpd.direcaoAssimetriaCEDirCDEsq };

                        for (int i = 0; i < Prpd.rotinas.Count; i++)
                        {
                            mediaVelocidadesEsq.Add(Prpd.rotinas[i].mediaVelocidadeEsq);
                            mediaVelocidadesDir.Add(Prpd.rotinas[i].mediaVelocidadeDir);
                            posicaoInicioNistagmoEsq.Add(Prpd.rotinas[i].posicaoInicioMelhorBatimentoEsq);
                            posicaoFimNistagmoEsq.Add(Prpd.rotinas[i].posicaoFimMelhorBatimentoEsq);
                            posicaoInicioNistagmoDir.Add(Prpd.rotinas[i].posicaoInicioMelhorBatimentoDir);
                            posicaoFimNistagmoDir.Add(Prpd.rotinas[i].posicaoFimMelhorBatimentoDir);
                        }

                        string vmediaVelocidadesEsq = JsonConvert.SerializeObject(mediaVelocidadesEsq);
                        string vmediaVelocidadesDir = JsonConvert.SerializeObject(mediaVelocidadesDir);
                        string vposicaoInicioNistagmoEsq = JsonConvert.SerializeObject(posicaoInicioNistagmoEsq);
                        string vposicaoFimNistagmoEsq = JsonConvert.SerializeObject(posicaoFimNistagmoEsq);
                        string vposicaoInicioNistagmoDir = JsonConvert.SerializeObject(posicaoInicioNistagmoDir);
                        string vposicaoFimNistagmoDir = JsonConvert.SerializeObject(posicaoFimNistagmoDir);
                        string vassimetria = JsonConvert.SerializeObject(assimetria);
                        string vdirecaoAssimetria = "";

                        for (int i = 0; i < direcaoAssimetria.Count; i++)
                        {
                            vdirecaoAssimetria += "'";
                            vdirecaoAssimetria += direcaoAssimetria[i];
                            if (i < (direcaoAssimetria.Count - 1))
                                vdirecaoAssimetria += "',";
                            else
                                vdirecaoAssimetria += "'";
                        }

                        // All eight array columns of prpd are rewritten in a single statement,
                        // matched by the two ids.
                        sql = "Update prpd set mediaVelocidadesEsq = ARRAY" + vmediaVelocidadesEsq + ", mediaVelocidadesDir = ARRAY" + vmediaVelocidadesDir + ", posicaoInicioNistagmoEsq = ARRAY" + vposicaoInicioNistagmoEsq + ", posicaoFimNistagmoEsq = ARRAY" +
                            vposicaoFimNistagmoEsq + ", posicaoInicioNistagmoDir = ARRAY" + vposicaoInicioNistagmoDir + ", posicaoFimNistagmoDir = ARRAY" + vposicaoFimNistagmoDir + ", assimetria = ARRAY" + vassimetria +
                            ", direcaoAssimetria = ARRAY[" + vdirecaoAssimetria + "] where idexame_fk = '" + idExame + "' AND idpaciente_fk = '" + idPaciente + "'";
                    }
                    #endregion
                    #region Calorica
                    else if (string.Equals(prova.Text, "Calórica"))
                    {
                        List<double> mediaVelocidades = new List<double>();
                        List<int> posicaoInicioNistagmo = new List<int>();
                        List<int> posicaoFimNistagmo = new List<int>();
                        List<string> direcao = new List<string>();
                        List<double> porcentagemFixacao = new List<double>() { Calorica.porcentagemFixacaoODQ, Calorica.porcentagemFixacaoOEQ, Calorica.porcentagemFixacaoOEF, Calorica.porcentagemFixacaoODF };

                        for (int i = 0; i < Calorica.rotinas.Count; i++)
                        {
                            mediaVelocidades.Add(Calorica.rotinas[i].mediaVelocidade);
                            posicaoInicioNistagmo.Add(Calorica.rotinas[i].posicaoInicioMelhorBatimento);
                            posicaoFimNistagmo.Add(Calorica.rotinas[i].posicaoFimMelhorBatimento);
                            direcao.Add(Calorica.rotinas[i].direcao);
                        }

                        string vmediaVelocidades = JsonConvert.SerializeObject(mediaVelocidades);
                        string vposicaoInicioNistagmo = JsonConvert.SerializeObject(posicaoInicioNistagmo);
                        string vposicaoFimNistagmo = JsonConvert.SerializeObject(posicaoFimNistagmo);
                        string vporcentagemFixacao = JsonConvert.SerializeObject(porcentagemFixacao);
                        string vdirecao = "";
                        for (int i = 0; i < direcao.Count; i++)
                        {
                            vdirecao += "'";
                            vdirecao += direcao[i];
                            if (i < (direcao.Count - 1))
                                vdirecao += "',";
                            else
                                vdirecao += "'";
                        }
                        // These values are bound as parameters below, so a null one is stored as
                        // an empty string.
                        string vresultadoGeral = Calorica.resultadoGeral;
                        string vassimetria = Calorica.assimetria;
                        string vsugestao = Calorica.sugestao;

                        // Arrays are concatenated into the text, while the three text results go
                        // through @resultadoGeral, @assimetria and @sugestao.
                        sql = "Update calorica set mediaVelocidades = ARRAY" + vmediaVelocidades + ", posicaoInicioNistagmo = ARRAY" + vposicaoInicioNistagmo + ", posicaoFimNistagmo = ARRAY" + vposicaoFimNistagmo + ", direcao = ARRAY[" + vdirecao + "], " +
                            "porcentagemFixacao = ARRAY" + vporcentagemFixacao + ", resultadoGeral = @resultadoGeral, assimetria = @assimetria, sugestao = @sugestao" +
                            " where idexame_fk = '" + idExame + "' AND idpaciente_fk = '" + idPaciente + "'";

                        parametros.Add(new NpgsqlParameter("resultadoGeral", (object)vresultadoGeral ?? ""));
                        parametros.Add(new NpgsqlParameter("assimetria", (object)vassimetria ?? ""));
                        parametros.Add(new NpgsqlParameter("sugestao", (object)vsugestao ?? ""));
                    }
                    #endregion
                    #region CaloricaGelada
                    else if (string.Equals(prova.Text, "Calórica Gelada"))
                    {
                        List<double> mediaVelocidades = new List<double>();
                        List<int> posicaoInicioNistagmo = new List<int>();
                        List<int> posicaoFimNistagmo = new List<int>();
                        List<string> direcao = new List<string>();
                        List<double> porcentagemFixacao = new List<double>() { CaloricaGelada.porcentagemFixacaoOEG, CaloricaGelada.porcentagemFixacaoODG };

                        for (int i = 0; i < CaloricaGelada.rotinas.Count; i++)
                        {
                            mediaVelocidades.Add(CaloricaGelada.rotinas[i].mediaVelocidade);
                            posicaoInicioNistagmo.Add(CaloricaGelada.rotinas[i].posicaoInicioMelhorBatimento);
                            posicaoFimNistagmo.Add(CaloricaGelada.rotinas[i].posicaoFimMelhorBatimento);
                            direcao.Add(CaloricaGelada.rotinas[i].direcao);
                        }

                        string vmediaVelocidades = JsonConvert.SerializeObject(mediaVelocidades);
                        string vposicaoInicioNistagmo = JsonConvert.SerializeObject(posicaoInicioNistagmo);
                        string vposicaoFimNistagmo = JsonConvert.SerializeObject(posicaoFimNistagmo);
                        string vporcentagemFixacao = JsonConvert.SerializeObject(porcentagemFixacao);
                        string vdirecao = "";
                        for (int i = 0; i < direcao.Count; i++)
                        {
                            vdirecao += "'";
                            vdirecao += direcao[i];
                            if (i < (direcao.Count - 1))
                                vdirecao += "',";
                            else
                                vdirecao += "'";
                        }

                        // Rewrites the four arrays of calorica_gelada; the two-value fixation
                        // array is rebuilt from CaloricaGelada's static fields.
                        sql = "Update calorica_gelada set mediaVelocidades = ARRAY" + vmediaVelocidades + ", posicaoInicioNistagmo = ARRAY" + vposicaoInicioNistagmo + ", posicaoFimNistagmo = ARRAY" + vposicaoFimNistagmo + ", direcao = ARRAY[" + vdirecao + "], " +
                            "porcentagemFixacao = ARRAY" + vporcentagemFixacao + " where idexame_fk = '" + idExame + "' AND idpaciente_fk = '" + idPaciente + "'";
                    }
                    #endregion


                    // Runs the chosen detail update after the provas update above has already
                    // executed.
                    using (NpgsqlCommand comd = new NpgsqlCommand(sql, con))
                    {
                        comd.Parameters.AddRange(parametros.ToArray());
                        comd.ExecuteNonQuery();
                    }
                    con.Close();
                }
            }
            catch (NpgsqlException ex)
            {
                Console.WriteLine(ex.ToString());

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());

            }
        }

        /// <summary>
        /// Sets comentariofinal on an existing exames row rather than inserting a new one. It
        /// matches on both idexame and idpaciente_fk, so nothing changes when the exam belongs to
        /// another patient. A null comment is stored as an empty string.
        /// </summary>
        public void InserirComentarioExame(int idExame, int idPaciente, String comentario)
        {
            try
            {
                using (NpgsqlConnection con = new NpgsqlConnection(connString))
                {
                    con.Open();
                    // The ids are concatenated as quoted literals; only the comment is a
                    // parameter.
                    string sql = String.Format("Update exames Set comentariofinal = @comentario Where idexame = '" + idExame + "' AND idpaciente_fk = '" + idPaciente + "'");

                    using (NpgsqlCommand comd = new NpgsqlCommand(sql, con))
                    {
                        comd.Parameters.AddWithValue("comentario", (object)comentario ?? "");
                        comd.ExecuteNonQuery();
                    }
                    con.Close();
                }
            }
            catch (NpgsqlException ex)
            {
                Console.WriteLine(ex.ToString());

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());

            }
        }

        /// <summary>
        /// Sets situacaocalibracao on an existing exames row, matched on both the exam id and the
        /// patient id. A null value becomes "".
        /// </summary>
        public void InserirSituacaoCalibracao(int idExame, int idPaciente, String situacao)
        {
            try
            {
                using (NpgsqlConnection con = new NpgsqlConnection(connString))
                {
                    con.Open();
                    string sql = String.Format("Update exames Set situacaocalibracao = @situacao Where idexame = '" + idExame + "' AND idpaciente_fk = '" + idPaciente + "'");

                    using (NpgsqlCommand comd = new NpgsqlCommand(sql, con))
                    {
                        comd.Parameters.AddWithValue("situacao", (object)situacao ?? "");
                        comd.ExecuteNonQuery();
                    }
                    con.Close();
                }
            }
            catch (NpgsqlException ex)
            {
                Console.WriteLine(ex.ToString());

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());

            }
        }

        /// <summary>
        /// Deletes a test's provas row by exam, patient and name, then the detail rows of the
        /// matching table. The detail delete filters only by the two ids. The two deletes are
        /// separate statements with no transaction, so a failure in the second leaves the first in
        /// effect.
        /// </summary>
        public void ExcluirProvaExame(string prova, int idExame, int idPaciente)
        {
            try
            {
                using (NpgsqlConnection con = new NpgsqlConnection(connString))
                {
                    con.Open();
                    // The ids are formatted into the text and the name is bound as @nomeprova.
                    string sql = String.Format("Delete From provas Where idpaciente_fk = '{0}' AND idexame_fk = '{1}' AND nomeprova = @nomeprova", idPaciente, idExame);

                    using (NpgsqlCommand comd = new NpgsqlCommand(sql, con))
                    {
                        comd.Parameters.AddWithValue("nomeprova", (object)prova ?? "");
                        comd.ExecuteNonQuery();
                    }
                    sql = "";

                    // The name chooses the detail table using the same literals as
                    // InserirProvaAoExame.
                    if (string.Equals(prova, "Nistagmo Espontâneo"))
                    {
                        sql = String.Format("Delete from nistagmo_espontaneo where idpaciente_fk = '{0}' AND idexame_fk = '{1}'", idPaciente, idExame);
                    }
                    else if (string.Equals(prova, "Nistagmo Semi-Espontâneo"))
                    {
                        sql = String.Format("Delete from nistagmo_semi_espontaneo where idpaciente_fk = '{0}' AND idexame_fk = '{1}'", idPaciente, idExame);
                    }
                    else if (string.Equals(prova, "Movimentos Sacádicos"))
                    {
                        sql = String.Format("Delete from movimentos_sacadicos where idpaciente_fk = '{0}' AND idexame_fk = '{1}'", idPaciente, idExame);
                    }
                    else if (string.Equals(prova, "Rastreio Pendular"))
                    {
                        sql = String.Format("Delete from rastreio_pendular where idpaciente_fk = '{0}' AND idexame_fk = '{1}'", idPaciente, idExame);
                    }
                    else if (string.Equals(prova, "Rastreio Optocinético"))
                    {
                        sql = String.Format("Delete from optocinetico where idpaciente_fk = '{0}' AND idexame_fk = '{1}'", idPaciente, idExame);
                    }
                    else if (string.Equals(prova, "Prpd"))
                    {
                        sql = String.Format("Delete from prpd where idpaciente_fk = '{0}' AND idexame_fk = '{1}'", idPaciente, idExame);
                    }
                    else if (string.Equals(prova, "Calórica"))
                    {
                        sql = String.Format("Delete from calorica where idpaciente_fk = '{0}' AND idexame_fk = '{1}'", idPaciente, idExame);
                    }
                    else if (string.Equals(prova, "Calórica Gelada"))
                    {
                        sql = String.Format("Delete from calorica_gelada where idpaciente_fk = '{0}' AND idexame_fk = '{1}'", idPaciente, idExame);
                    }

                    // Runs the detail delete built above on the same connection.
                    using (NpgsqlCommand comd = new NpgsqlCommand(sql, con))
                    {
                        comd.ExecuteNonQuery();
                    }
                    con.Close();
                }
            }
            catch (NpgsqlException ex)
            {
                Console.WriteLine(ex.ToString());

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());

            }
        }

        /// <summary>
        /// Deletes the provasHit rows matching exam, patient and name. No detail table is tied to
        /// provasHit, so a single statement is enough.
        /// </summary>
        public void ExcluirProvaExameHit(string prova, int idExame, int idPaciente)
        {
            try
            {

                using (NpgsqlConnection con = new NpgsqlConnection(connString))
                {
                    con.Open();
                    string sql = String.Format("Delete From provasHit Where idpaciente_fk = '{0}' AND idexame_fk = '{1}' AND nomeprova = @nomeprova", idPaciente, idExame);

                    using (NpgsqlCommand comd = new NpgsqlCommand(sql, con))
                    {
                        comd.Parameters.AddWithValue("nomeprova", (object)prova ?? "");
                        comd.ExecuteNonQuery();
                    }

                    con.Close();
                }
            }
            catch (NpgsqlException ex)
            {
                Console.WriteLine(ex.ToString());

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());

            }
        }
        #endregion

        #region provasHit Tabela
        /// <summary>
        /// Rebuilds every provasHit row of an exam and patient as a ProvaHit, keyed by nomeprova.
        /// Each two-dimensional array column is split back into one list per hit, and the per-hit
        /// index arrays are assigned by position. A second row with the same name makes
        /// Dictionary.Add throw; the exception is logged and the rows added before it are returned.
        /// </summary>
        public Dictionary<string, ProvaHit> GetProvasHitPorIdExameIdPaciente(int idExame, int idPaciente)
        {
            // Returned as built so far even when an exception stops the loop.
            Dictionary<string, ProvaHit> provasHit = new Dictionary<string, ProvaHit>();
            try
            {
                using (NpgsqlConnection con = new NpgsqlConnection(connString))
                {
                    con.Open();
                    NpgsqlCommand select = new NpgsqlCommand("select " +
                        "nomeprova, " +
                        "resultantevelocidade, " +
                        "olhoesqvelocidade, " +
                        "olhodirvelocidade, " +
                        "canalvelocidadehead, " +
                        "times, " +
                        "velocidademediaresultante, " +
                        "velocidademediahead, " +
                        "ganhomedio, " +
                        "assimetriamedia, " +
                        "desviopadrao, " +
                        "indexcorretivasresultante, " +
                        "indexcorretivasolhoesq, " +
                        "indexcorretivasolhodir, " +
                        "indexvelocidadesmaxhead, " +
                        "indexvelocidadesmaxresultante, " +
                        "latenciamediasacadas, " +
                        "velocidademediasacadas, " +
                        "quantidadesacadas " +
                        "from provashit where idexame_fk = " + idExame + " AND idpaciente_fk = " + idPaciente, con);

                    NpgsqlDataReader reader = select.ExecuteReader();

                    while (reader.Read())
                    {
                        // Each row builds a new ProvaHit; its hits list starts as whatever the
                        // ProvaHit constructor provides and is filled below.
                        ProvaHit provaHit = new ProvaHit();

                        string provaNome = (string)reader["nomeprova"];
                        provaHit.Text = provaNome;

                        // Hits are created from the rows of resultantevelocidade. Every later
                        // column is assigned into those hits by index, so it must not have more
                        // rows than this one, or the index throws and the catch ends the whole
                        // read.
                        List<List<double>> velocidadesResultante = new List<List<double>>();
                        double[,] velocidadResultanteArray = (double[,])reader["resultantevelocidade"];

                        for (int i = 0; i < velocidadResultanteArray.GetLength(0); i++)
                        {
                            List<double> temp = new List<double>();
                            // Each inner list takes the full second dimension, so the zero padding
                            // written by the insert comes back as trailing 0 values. A hit stored
                            // with 250 samples in a 400-wide array yields a list of 400.
                            for (int j = 0; j < velocidadResultanteArray.GetLength(1); j++)
                            {
                                temp.Add(velocidadResultanteArray[i, j]);
                            }
                            velocidadesResultante.Add(temp);
                        }

                        for (int i = 0; i < velocidadesResultante.Count; i++)
                        {
                            // A new SinalHit is created for each row of the array, which fixes the
                            // number of hits for this ProvaHit.
                            provaHit.hits.Add(new SinalHit() { velocidadesResultante = velocidadesResultante[i] });
                        }

                        List<List<double>> velocidadesHead = new List<List<double>>();
                        double[,] velocidadHeadArray = (double[,])reader["canalvelocidadehead"];

                        for (int i = 0; i < velocidadHeadArray.GetLength(0); i++)
                        {
                            List<double> temp = new List<double>();
                            for (int j = 0; j < velocidadHeadArray.GetLength(1); j++)
                            {
                                temp.Add(velocidadHeadArray[i, j]);
                            }
                            velocidadesHead.Add(temp);
                        }

                        for (int i = 0; i < velocidadesHead.Count; i++)
                        {
                            // Assigned by hit position; a head array with fewer rows leaves the
                            // later hits' velocidadesHead unchanged.
                            provaHit.hits[i].velocidadesHead = velocidadesHead[i];
                        }

                        List<List<double>> velocidadesOlhoEsq = new List<List<double>>();
                        double[,] velocidadesOlhoEsqArray = (double[,])reader["olhoesqvelocidade"];

                        for (int i = 0; i < velocidadesOlhoEsqArray.GetLength(0); i++)
                        {
                            List<double> temp = new List<double>();
                            for (int j = 0; j < velocidadesOlhoEsqArray.GetLength(1); j++)
                            {
                                temp.Add(velocidadesOlhoEsqArray[i, j]);
                            }
                            velocidadesOlhoEsq.Add(temp);
                        }

                        for (int i = 0; i < velocidadesOlhoEsq.Count; i++)
                        {
                            provaHit.hits[i].velocidadesOlhoEsquerdo = velocidadesOlhoEsq[i];
                        }

                        List<List<double>> velocidadesOlhoDir = new List<List<double>>();
                        double[,] velocidadesOlhoDirArray = (double[,])reader["olhodirvelocidade"];

                        for (int i = 0; i < velocidadesOlhoDirArray.GetLength(0); i++)
                        {
                            List<double> temp = new List<double>();
                            for (int j = 0; j < velocidadesOlhoDirArray.GetLength(1); j++)
                            {
                                temp.Add(velocidadesOlhoDirArray[i, j]);
                            }
                            velocidadesOlhoDir.Add(temp);
                        }

                        for (int i = 0; i < velocidadesOlhoDir.Count; i++)
                        {
                            provaHit.hits[i].velocidadesOlhoDireito = velocidadesOlhoDir[i];
                        }

                        List<List<int>> times = new List<List<int>>();
                        // times is read as a two-dimensional int array and split per hit like the
                        // velocity columns.
                        int[,] timesArray = (int[,])reader["times"];

                        for (int i = 0; i < timesArray.GetLength(0); i++)
                        {
                            List<int> temp = new List<int>();
                            for (int j = 0; j < timesArray.GetLength(1); j++)
                            {
                                temp.Add(timesArray[i, j]);
                            }
                            times.Add(temp);
                        }

                        for (int i = 0; i < times.Count; i++)
                        {
                            provaHit.hits[i].times = times[i];
                        }

                        // indexvelocidadesmaxresultante goes into indexMaxOlhos, matching the
                        // insert, which writes indexMaxOlhos to this column.
                        int[] indexMaxOlhosArray = (int[])reader["indexvelocidadesmaxresultante"];
                        List<int> tempMax = indexMaxOlhosArray.ToList<int>();

                        for (int i = 0; i < tempMax.Count; i++)
                        {
                            provaHit.hits[i].indexMaxOlhos = tempMax[i];
                        }

                        // indexvelocidadesmaxhead goes into indexMaxHead, again one value per hit
                        // position.
                        int[] indexMaxHeadArray = (int[])reader["indexvelocidadesmaxhead"];
                        List<int> tempMaxHead = indexMaxHeadArray.ToList<int>();

                        for (int i = 0; i < tempMaxHead.Count; i++)
                        {
                            provaHit.hits[i].indexMaxHead = tempMaxHead[i];
                        }

                        // The averages are single doubles; a NULL in any of them throws and ends
                        // the read for all remaining rows.
                        double velocidadeMedia = (double)reader["velocidademediaresultante"];
                        provaHit.velocidadeMediaResultante = velocidadeMedia;

                        double velocidadeMediaHead = (double)reader["velocidademediahead"];
                        provaHit.velocidadeMediaHead = velocidadeMediaHead;

                        double ganhoMedio = (double)reader["ganhomedio"];
                        provaHit.ganhoMedio = ganhoMedio;

                        double assimetriaMedia = (double)reader["assimetriamedia"];
                        provaHit.assimetriaMedia = assimetriaMedia;

                        double desvioPadrao = (double)reader["desviopadrao"];
                        provaHit.desvioPadrao = desvioPadrao;

                        // The three corrective-index arrays are mapped by position onto the hits,
                        // just as they were packed one int per hit on insert.
                        int[] indexCorretivasResultanteArray = (int[])reader["indexcorretivasresultante"];
                        List<int> tempIndexs = indexCorretivasResultanteArray.ToList<int>();

                        for (int i = 0; i < tempIndexs.Count; i++)
                        {
                            provaHit.hits[i].indexCorretivaResultante = tempIndexs[i];
                        }

                        int[] indexCorretivasOlhoEsqArray = (int[])reader["indexcorretivasolhoesq"];
                        List<int> tempIndexOlhoEsq = indexCorretivasOlhoEsqArray.ToList<int>();

                        for (int i = 0; i < tempIndexOlhoEsq.Count; i++)
                        {
                            provaHit.hits[i].indexCorretivasOlhoEsq = tempIndexOlhoEsq[i];
                        }

                        int[] indexCorretivasOlhoDirArray = (int[])reader["indexcorretivasolhodir"];
                        List<int> tempIndexOlhoDir = indexCorretivasOlhoDirArray.ToList<int>();

                        for (int i = 0; i < tempIndexOlhoDir.Count; i++)
                        {
                            provaHit.hits[i].indexCorretivasOlhoDir = tempIndexOlhoDir[i];
                        }

                        double latenciaMediaSacadas = (double)reader["latenciamediasacadas"];
                        provaHit.latenciaMediaSacadas = latenciaMediaSacadas;

                        double velocidadeMediaSacadas = (double)reader["velocidademediasacadas"];
                        provaHit.velocidadeMediaSacadas = velocidadeMediaSacadas;

                        // quantidadesacadas is read as a 32-bit int.
                        int quantidadeSacadas = (int)reader["quantidadesacadas"];
                        provaHit.quantidadeSacadas = quantidadeSacadas;

                        // The key is the test name, so callers look up a ProvaHit by the same
                        // string that was stored in nomeprova.
                        provasHit.Add(provaNome, provaHit);
                    }
                    reader.Close();
                    con.Close();
                }
            }
            catch (NpgsqlException ex)
            {
                Console.WriteLine(ex.ToString());

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());

            }
            // Holds only the rows read before any exception.
            return provasHit;
        }

        /// <summary>
        /// Returns velocidademediaresultante of the provasHit row whose nomeprova equals canal. If
        /// no row matches, GetValue throws, the exception is logged, and 0 is returned, which
        /// cannot be told apart from a stored 0.
        /// </summary>
        public double GetVelocidadeMediaResultantePorIdPacienteIdExameProvaHit(int idPaciente, int idExame, string canal)
        {
            double velocidade = 0;
            try
            {
                using (NpgsqlConnection con = new NpgsqlConnection(connString))
                {
                    con.Open();
                    NpgsqlCommand select = new NpgsqlCommand("select velocidademediaresultante from provashit where idexame_fk = " + idExame + " AND idpaciente_fk = " + idPaciente + " AND nomeprova = @nomeprova", con);
                    select.Parameters.AddWithValue("nomeprova", (object)canal ?? "");
                    NpgsqlDataReader rdr = select.ExecuteReader();
                    // The return value of Read is not checked; the next line relies on a row being
                    // present.
                    rdr.Read();
                    // The column must hold a non-NULL double for the cast to succeed.
                    velocidade = (double)rdr.GetValue(0);
                    rdr.Close();
                    con.Close();
                }
            }
            catch (NpgsqlException ex)
            {
                Console.WriteLine(ex.ToString());

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());

            }
            // 0 unless the read succeeded.
            return velocidade;
        }

        /// <summary>
        /// Returns velocidademediahead for the named provasHit row; the local called tempo holds
        /// that value. As in the method above, a missing row gives a logged exception and 0.
        /// </summary>
        public double GetMediaVelocidadeHeadPorIdPacienteIdExameProvaHit(int idPaciente, int idExame, string canal)
        {
            double tempo = 0;
            try
            {
                using (NpgsqlConnection con = new NpgsqlConnection(connString))
                {
                    con.Open();
                    NpgsqlCommand select = new NpgsqlCommand("select velocidademediahead from provashit where idexame_fk = " + idExame + " AND idpaciente_fk = " + idPaciente + " AND nomeprova = @nomeprova", con);
                    select.Parameters.AddWithValue("nomeprova", (object)canal ?? "");
                    NpgsqlDataReader rdr = select.ExecuteReader();
                    rdr.Read();
                    tempo = (double)rdr.GetValue(0);
                    rdr.Close();
                    con.Close();
                }
            }
            catch (NpgsqlException ex)
            {
                Console.WriteLine(ex.ToString());

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());

            }
            return tempo;
        }

        /// <summary>
        /// Returns ganhomedio for the named provasHit row. Other exceptions, including the one
        /// raised when no row matches, are discarded without console output, so 0 comes back
        /// silently.
        /// </summary>
        public double GetMediaGanhoPorIdPacienteIdExameProvaHit(int idPaciente, int idExame, string canal)
        {
            double ganho = 0;
            try
            {
                using (NpgsqlConnection con = new NpgsqlConnection(connString))
                {
                    con.Open();
                    NpgsqlCommand select = new NpgsqlCommand("select ganhomedio from provashit where idexame_fk = " + idExame + " AND idpaciente_fk = " + idPaciente + " AND nomeprova = @nomeprova", con);
                    select.Parameters.AddWithValue("nomeprova", (object)canal ?? "");
                    NpgsqlDataReader rdr = select.ExecuteReader();
                    rdr.Read();
                    ganho = (double)rdr.GetValue(0);
                    rdr.Close();
                    con.Close();
                }
            }
            catch (NpgsqlException ex)
            {
                Console.WriteLine(ex.ToString());

            }
            catch (Exception)
            {

            }
            // 0 when nothing was read.
            return ganho;
        }

        /// <summary>
        /// Returns assimetriamedia for the named provasHit row. A missing row or a failed cast is
        /// swallowed without output and yields 0.
        /// </summary>
        public double GetMediaAssimetriaPorIdPacienteIdExameProvaHit(int idPaciente, int idExame, string canal)
        {
            double assimetria = 0;
            try
            {
                using (NpgsqlConnection con = new NpgsqlConnection(connString))
                {
                    con.Open();
                    NpgsqlCommand select = new NpgsqlCommand("select assimetriamedia from provashit where idexame_fk = " + idExame + " AND idpaciente_fk = " + idPaciente + " AND nomeprova = @nomeprova", con);
                    select.Parameters.AddWithValue("nomeprova", (object)canal ?? "");
                    NpgsqlDataReader rdr = select.ExecuteReader();
                    rdr.Read();
                    assimetria = (double)rdr.GetValue(0);
                    rdr.Close();
                    con.Close();
                }
            }
            catch (NpgsqlException ex)
            {
                Console.WriteLine(ex.ToString());

            }
            catch (Exception)
            {

            }
            // Same default of 0 when the read did not complete.
            return assimetria;
        }

        /// <summary>
        /// Returns desviopadrao for the named provasHit row; the column name in the SQL is not
        /// case-sensitive because it is unquoted. A missing row yields 0 with no console output.
        /// </summary>
        public double GetMediaDesvioPadraoPorIdPacienteIdExameProvaHit(int idPaciente, int idExame, string canal)
        {
            double desvioPadrao = 0;
            try
            {
                using (NpgsqlConnection con = new NpgsqlConnection(connString))
                {
                    con.Open();
                    NpgsqlCommand select = new NpgsqlCommand("select desvioPadrao from provashit where idexame_fk = " + idExame + " AND idpaciente_fk = " + idPaciente + " AND nomeprova = @nomeprova", con);
                    select.Parameters.AddWithValue("nomeprova", (object)canal ?? "");
                    NpgsqlDataReader rdr = select.ExecuteReader();
                    rdr.Read();
                    desvioPadrao = (double)rdr.GetValue(0);
                    rdr.Close();
                    con.Close();
                }
            }
            catch (NpgsqlException ex)
            {
                Console.WriteLine(ex.ToString());

            }
            catch (Exception)
            {

            }
            // 0 when nothing was read or the value could not be cast.
            return desvioPadrao;
        }

        #endregion
    }
}
