/*
 * Reads and writes rows of the pacientes table, using the connection string built by the base
 * class. Each method opens its own connection in a using block, runs one statement and closes it,
 * so calls share no open state and may come in any order. Exceptions raised inside the try blocks
 * do not reach the caller: they are printed to the console. The method then returns its initial
 * value (an empty table, an empty string, or a Paciente holding only its Id), and the void writers
 * simply stop.
 */
using Npgsql;
using TelreVex.Model;
using System;
using System.Data;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;

namespace TelreVex.DAO
{
    class PacientesDAO : DataBaseClass
    {
        /// <summary>
        /// Returns five columns of every patient, ordered by id. On error, whatever the table holds
        /// at that point is returned; it is empty if the failure came at Open.
        /// </summary>
        public DataTable GetPacientes()
        {
            DataTable table = new DataTable();

            try
            {
                // The connection goes into the inherited pgsqlConnection field rather than a
                // local; the using block disposes it on exit either way.
                using (pgsqlConnection = new NpgsqlConnection(connString))
                {
                    pgsqlConnection.Open();

                    string cmd = "Select idPaciente, nome, dataNascimento, cpf, telefone from pacientes order by idpaciente";

                    using (NpgsqlDataAdapter da = new NpgsqlDataAdapter(cmd, pgsqlConnection))
                    {
                        da.Fill(table);
                    }

                    // If an exception jumps past this explicit Close, disposal at the end of the
                    // using block still closes the connection.
                    pgsqlConnection.Close();
                }
            }
            catch (NpgsqlException exp)
            {
                Console.WriteLine(exp.ToString());
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }

            return table;
        }

        /// <summary>
        /// Substring filter on nome using PostgreSQL position(), which is case-sensitive: "ana"
        /// matches "Mariana" (position 5) but not "Ana Paula". A null or empty txt becomes "", and
        /// the position of an empty string is 1, so every row is returned.
        /// </summary>
        public DataTable GetPacientesComFiltro(string txt)
        {
            DataTable table = new DataTable();

            try
            {
                using (pgsqlConnection = new NpgsqlConnection(connString))
                {
                    pgsqlConnection.Open();

                    string cmd = "Select idPaciente, nome, dataNascimento, cpf, telefone from pacientes where position(@txt in nome) > 0 order by idpaciente";

                    using (NpgsqlDataAdapter da = new NpgsqlDataAdapter(cmd, pgsqlConnection))
                    {
                        // The text is bound as a parameter, not spliced into the SQL, so quotes in
                        // it are matched literally.
                        da.SelectCommand.Parameters.AddWithValue("txt", txt ?? string.Empty);
                        da.Fill(table);
                    }

                    pgsqlConnection.Close();
                }
            }
            catch (NpgsqlException exp)
            {
                Console.WriteLine(exp.ToString());
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }

            return table;
        }

        /// <summary>
        /// Returns the name of the patient with this id, or an empty string when no row matches or
        /// the query fails. The int id is concatenated into the SQL, so id 12 gives "... Where
        /// idpaciente = 12". A NULL nome makes the string cast throw; the catch then leaves the
        /// empty string.
        /// </summary>
        public string GetNomePacientePorId(int id)
        {
            string temp = string.Empty;
            try
            {
                using (var connection = new NpgsqlConnection(connString))
                {
                    connection.Open();

                    string cmd = "Select nome from pacientes Where idpaciente = " + id;
                    NpgsqlCommand command = new NpgsqlCommand(cmd, connection);

                    using (NpgsqlDataReader reader = command.ExecuteReader())
                    {
                        // Only the first returned row is read.
                        if (reader.Read())
                        {
                            temp =  (string)reader["nome"];
                        }
                    }
                    connection.Close();
                }
            }
            catch (NpgsqlException exp)
            {
                Console.WriteLine(exp.ToString());
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
            return temp;
        }

        /// <summary>
        /// Loads the full patient record. The Paciente is created with the requested Id before the
        /// query, so a missing row yields an object with only Id set, not null.
        /// </summary>
        public Paciente GetPacientePorId(int id)
        {
            var temp = new Paciente() { Id = id };
            try
            {
                using (var connection = new NpgsqlConnection(connString))
                {
                    connection.Open();

                    string cmd = "Select nome, datanascimento, telefone, email, cidade, estado, sexo, peso, altura, cpf, datacadastro, historiaclinica from pacientes where idpaciente = " + id;
                    NpgsqlCommand comand = new NpgsqlCommand(cmd, connection);

                    using (NpgsqlDataReader reader = comand.ExecuteReader())
                    {
                        // Columns are cast one after another. A NULL column (DBNull) or a type the
                        // cast does not expect throws, and the exception is caught. Fields
                        // assigned before that point stay set; the rest keep their defaults. For
                        // example, a NULL email leaves Nome, DataNascimento and Telefone filled
                        // and Email onward unset.
                        if (reader.Read())
                        {
                            string nome = (string)reader["nome"];
                            temp.Nome = nome;

                            DateTime dataNascimento = (DateTime)reader["datanascimento"];
                            temp.DataNascimento = dataNascimento;

                            string telefone = (string)reader["telefone"];
                            temp.Telefone = telefone;

                            string email = (string)reader["email"];
                            temp.Email = email;

                            string cidade = (string)reader["cidade"];
                            temp.Cidade = cidade;

                            string estado = (string)reader["estado"];
                            temp.Estado = estado;

                            // When sexo comes back as text, Convert.ToChar takes its single
                            // character; a string of any other length throws.
                            char sexo = Convert.ToChar(reader["sexo"]);
                            temp.Sexo = sexo;

                            // peso and altura must come back as 32-bit integers; the unboxing cast
                            // throws for any other numeric type.
                            int peso = (int)reader["peso"];
                            temp.Peso = peso;

                            int altura = (int)reader["altura"];
                            temp.Altura = altura;

                            string cpf = (string)reader["cpf"];
                            temp.Cpf = cpf;

                            DateTime dataCadastro = (DateTime)reader["datacadastro"];
                            temp.DataCadastro = dataCadastro;

                            string historiaClinica = (string)reader["historiaclinica"];
                            temp.HistoriaClinica = historiaClinica;
                        }
                    }
                    connection.Close();
                }
            }
            catch (NpgsqlException exp)
            {
                Console.WriteLine(exp.ToString());
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
            return temp;

        }

        /// <summary>
        /// Inserts a new patient row. idpaciente is not in the column list, so its value comes from
        /// the table's default.
        /// </summary>
        public void InserirPaciente(Paciente paciente)
        {
            try
            {
                using (var connection = new NpgsqlConnection(connString))
                {
                    connection.Open();

                    string cmd = "Insert Into pacientes(nome,datanascimento,telefone,email,cidade,estado,sexo,peso,altura,cpf,datacadastro,historiaclinica) values(@nome,@datanascimento,@telefone,@email,@cidade,@estado,@sexo,@peso,@altura,@cpf,@datacadastro,@historiaclinica)";
                    using (NpgsqlCommand command = new NpgsqlCommand(cmd, connection))
                    {
                        // Null strings are sent as "", so the text columns receive an empty string
                        // instead of NULL; the value-type fields are sent as they are.
                        command.Parameters.AddWithValue("nome", paciente.Nome ?? string.Empty);
                        command.Parameters.AddWithValue("datanascimento", paciente.DataNascimento);
                        command.Parameters.AddWithValue("telefone", paciente.Telefone ?? string.Empty);
                        command.Parameters.AddWithValue("email", paciente.Email ?? string.Empty);
                        command.Parameters.AddWithValue("cidade", paciente.Cidade ?? string.Empty);
                        command.Parameters.AddWithValue("estado", paciente.Estado ?? string.Empty);
                        // The char is sent as a one-character string, which GetPacientePorId turns
                        // back into a char with Convert.ToChar.
                        command.Parameters.AddWithValue("sexo", paciente.Sexo.ToString());
                        command.Parameters.AddWithValue("peso", paciente.Peso);
                        command.Parameters.AddWithValue("altura", paciente.Altura);
                        command.Parameters.AddWithValue("cpf", paciente.Cpf ?? string.Empty);
                        command.Parameters.AddWithValue("datacadastro", paciente.DataCadastro);
                        command.Parameters.AddWithValue("historiaclinica", paciente.HistoriaClinica ?? string.Empty);
                        command.ExecuteNonQuery();
                    }

                    connection.Close();
                }
            }
            catch (NpgsqlException exp)
            {
                Console.WriteLine(exp.ToString());
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Overwrites every column of the row whose idpaciente equals paciente.Id, including
        /// datacadastro, using the same null-to-empty rules as the insert. If no row has that id,
        /// nothing changes and no error is raised.
        /// </summary>
        public void EditarPaciente(Paciente paciente)
        {
            try
            {
                using (var connection = new NpgsqlConnection(connString))
                {
                    connection.Open();

                    string cmd = "Update pacientes Set " +
                        "nome = @nome , "+
                        "datanascimento = @datanascimento , " +
                        "telefone = @telefone , "+
                        "email = @email , " +
                        "cidade = @cidade , "+
                        "estado = @estado , " +
                        "sexo = @sexo , " +
                        "peso = @peso , " +
                        "altura = @altura , " +
                        "cpf = @cpf , " +
                        "datacadastro = @datacadastro , " +
                        "historiaclinica = @historiaclinica " +
                        "Where idpaciente = @idpaciente";
                    using (NpgsqlCommand command = new NpgsqlCommand(cmd, connection))
                    {
                        command.Parameters.AddWithValue("nome", paciente.Nome ?? string.Empty);
                        command.Parameters.AddWithValue("datanascimento", paciente.DataNascimento);
                        command.Parameters.AddWithValue("telefone", paciente.Telefone ?? string.Empty);
                        command.Parameters.AddWithValue("email", paciente.Email ?? string.Empty);
                        command.Parameters.AddWithValue("cidade", paciente.Cidade ?? string.Empty);
                        command.Parameters.AddWithValue("estado", paciente.Estado ?? string.Empty);
                        command.Parameters.AddWithValue("sexo", paciente.Sexo.ToString());
                        command.Parameters.AddWithValue("peso", paciente.Peso);
                        command.Parameters.AddWithValue("altura", paciente.Altura);
                        command.Parameters.AddWithValue("cpf", paciente.Cpf ?? string.Empty);
                        command.Parameters.AddWithValue("datacadastro", paciente.DataCadastro);
                        command.Parameters.AddWithValue("historiaclinica", paciente.HistoriaClinica ?? string.Empty);
                        command.Parameters.AddWithValue("idpaciente", paciente.Id);
                        command.ExecuteNonQuery();
                    }

                    connection.Close();
                }
            }
            catch (NpgsqlException exp)
            {
                Console.WriteLine(exp.ToString());
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Deletes the patient with this id. The id is formatted inside quotes, so 7 becomes "Where
        /// idpaciente = '7'", and PostgreSQL converts that literal to the column's type. An absent
        /// id deletes nothing.
        /// </summary>
        public void DeletarPaciente(int id)
        {
            try
            {
                using (var connection = new NpgsqlConnection(connString))
                {
                    connection.Open();

                    string cmd = string.Format("Delete From pacientes Where idpaciente = '{0}'",id);
                    using (NpgsqlCommand command = new NpgsqlCommand(cmd, connection))
                    {
                        command.ExecuteNonQuery();
                    }

                    connection.Close();
                }
            }
            catch (NpgsqlException exp)
            {
                Console.WriteLine(exp.ToString());
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Returns only the historiaclinica text. It returns an empty string when the row is
        /// missing, the value is NULL or the query fails.
        /// </summary>
        public string GetHistoriaClinicaPacientePorId(int id)
        {
            string historiaClinica = string.Empty;
            try
            {
                using (var connection = new NpgsqlConnection(connString))
                {
                    connection.Open();

                    string cmd = "Select historiaclinica from pacientes Where idpaciente = " + id;
                    NpgsqlCommand command = new NpgsqlCommand(cmd, connection);

                    using (NpgsqlDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            historiaClinica = (string)reader["historiaclinica"];

                        }
                    }
                    connection.Close();
                }
            }
            catch (NpgsqlException exp)
            {
                Console.WriteLine(exp.ToString());
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }

            return historiaClinica;
        }

        /// <summary>
        /// Replaces just one patient's clinical history and leaves the other columns untouched; a
        /// null text is stored as an empty string.
        /// </summary>
        public void EditarHistoriaClinicaPacientePorId(int id, string historiaClinica)
        {
            try
            {
                using (var connection = new NpgsqlConnection(connString))
                {
                    connection.Open();

                    string cmd = "Update pacientes Set historiaclinica = @historiaclinica Where idpaciente = @idpaciente";
                    using (NpgsqlCommand command = new NpgsqlCommand(cmd, connection))
                    {
                        command.Parameters.AddWithValue("historiaclinica", historiaClinica ?? string.Empty);
                        command.Parameters.AddWithValue("idpaciente", id);
                        command.ExecuteNonQuery();
                    }

                    connection.Close();
                }
            }
            catch (NpgsqlException exp)
            {
                Console.WriteLine(exp.ToString());
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }
    }
}
