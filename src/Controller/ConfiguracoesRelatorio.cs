/*
 * Keeps a list of titled comments in the "Comentarios" app setting, stored as entries ending in
 * ';', each either "title" or "title$description". Readers split the setting on ';' and '$' on
 * every call. Writers rebuild or extend the string, save it to the executable's configuration file
 * and refresh appSettings so the next read sees it. SetNewTitulo adds a bare title,
 * SetNewComentarioAoTitulo attaches a description and RemoveComentario drops the entry, each
 * printing any exception and returning an empty or false result.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace TelreVex.Controller
{
    public sealed class ConfiguracoesRelatorio
    {

        /// <summary>
        /// Returns the text before the first '$' of each non-empty entry, in stored order; "A$x;B;"
        /// splits into "A$x", "B" and "" and gives A, B. A missing setting makes Split throw on
        /// null, so an empty list comes back.
        /// </summary>
        public List<string> GetTituloComentariosFinais()
        {
            try
            {
                string commentsString = ConfigurationManager.AppSettings["Comentarios"];
                List<string> titleAndComments = new List<string>();
                List<string> comments = commentsString.Split(';').ToList<string>();
                for (int i = 0; i < comments.Count; i++)
                {
                    if (string.Equals(comments[i], ""))
                        comments.RemoveAt(i);
                    else
                    {
                        titleAndComments.Add(comments[i].Split('$')[0]);
                    }
                }
                return titleAndComments;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return new List<string>();
            }
        }

        /// <summary>
        /// Returns the text after the first '$' (up to any next '$') of the first entry whose title
        /// equals titulo exactly, e.g. "x" for "A" in "A$x;B;". A bare title, an unknown title or
        /// an exception gives the empty string.
        /// </summary>
        public string GetDescricaoComentario(string titulo)
        {
            try
            {
                string commentsString = ConfigurationManager.AppSettings["Comentarios"];
                List<string> comments = commentsString.Split(';').ToList<string>();
                for (int i = 0; i < comments.Count; i++)
                {
                    List<string> tituloDesc = comments[i].Split('$').ToList<string>();
                    if (tituloDesc.Count > 1)
                    {
                        if (string.Equals(tituloDesc[0], titulo))
                        {
                            return tituloDesc[1];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
            return string.Empty;
        }

        /// <summary>
        /// Appends "titulo;" unless that exact title is already listed, so "A$x;" plus "B" becomes
        /// "A$x;B;"; a duplicate returns false without writing.
        /// </summary>
        public bool SetNewTitulo(string titulo)
        {
            try
            {
                string commentsString = ConfigurationManager.AppSettings["Comentarios"];
                if (!GetTituloComentariosFinais().Contains(titulo))
                    commentsString += titulo + ";";
                else
                    return false;

                // RefreshSection drops the cached appSettings; without it
                // ConfigurationManager.AppSettings would keep returning the value read before the
                // save.
                var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                configuration.AppSettings.Settings["Comentarios"].Value = commentsString;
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
        /// Gives every entry titled titulo the new description, replacing any old one, then
        /// rebuilds the string without empty entries; "A$old;B;" with ("A", "new") becomes
        /// "A$new;B;".
        /// </summary>
        public bool SetNewComentarioAoTitulo(string titulo, string descricao)
        {
            try
            {
                string commentsString = ConfigurationManager.AppSettings["Comentarios"];
                // A substring test over the whole setting; the exact title match happens in the
                // loop below.
                if (commentsString.Contains(titulo))
                {
                    List<string> titleCommentsDescricaoString = commentsString.Split(';').ToList<string>();
                    for (int i = 0; i < titleCommentsDescricaoString.Count; i++)
                    {
                        if (string.Equals(titleCommentsDescricaoString[i].Split('$')[0], titulo))
                        {
                            // Cutting back to the title first discards the old description,
                            // including anything after extra '$' signs.
                            titleCommentsDescricaoString[i] = titleCommentsDescricaoString[i].Split('$').ToList<string>()[0];
                            titleCommentsDescricaoString[i] += "$" + descricao;
                        }
                    }

                    commentsString = string.Empty;
                    for (int i = 0; i < titleCommentsDescricaoString.Count; i++)
                    {
                        if(titleCommentsDescricaoString[i] != "")
                            commentsString += titleCommentsDescricaoString[i] + ";";
                    }
                }
                else
                    return false;

                var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                configuration.AppSettings.Settings["Comentarios"].Value = commentsString;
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
        /// Keeps every entry whose title differs from comentario, so "A$x;B;" without "A" becomes
        /// "B;". It saves and returns true even when nothing matched.
        /// </summary>
        public bool RemoveComentario(string comentario)
        {
            try
            {
                string commentsString = ConfigurationManager.AppSettings["Comentarios"];
                string newCommentsString = string.Empty;
                List<string> titleCommentsDescricaoString = commentsString.Split(';').ToList<string>();
                for (int i = 0; i < titleCommentsDescricaoString.Count; i++)
                {
                    string titulo = titleCommentsDescricaoString[i].Split('$')[0];
                    if (!string.Equals(comentario, titulo))
                    {
                        if(titleCommentsDescricaoString[i] != "")
                            newCommentsString += titleCommentsDescricaoString[i] + ";";
                    }
                }

                    var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                configuration.AppSettings.Settings["Comentarios"].Value = newCommentsString;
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
