/*
 * Shared test helpers: reflection shortcuts to read, set and call private instance members, a
 * configuration rooted next to the test assembly, and fresh temporary folders. It also provides
 * Fermeur, which answers modal windows while the test's own call is blocked inside them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace tests
{
    /// <summary>Outils communs des tests : membres privés, configuration et dossiers de test, fenêtres modales.</summary>
    internal static class Outils
    {
        internal const BindingFlags NP = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// NP finds private fields declared on the runtime type, not private fields of its base
        /// classes. A wrong name ends in a NullReferenceException.
        /// </summary>
        internal static T Champ<T>(object o, string n) { return (T)o.GetType().GetField(n, NP).GetValue(o); }
        internal static void Pose(object o, string n, object v) { o.GetType().GetField(n, NP).SetValue(o, v); }
        internal static object Appel(object o, string n, params object[] a) { return o.GetType().GetMethod(n, NP).Invoke(o, a); }
        internal static void Clic(object o, string n) { Appel(o, n, null, EventArgs.Empty); }

        /// <summary>La configuration du dossier de test, avec les dossiers Config/Systeme qu'elle exige.</summary>
        internal static configuration.OConfig Conf()
        {
            string bin = Path.GetDirectoryName(typeof(Outils).Assembly.Location);
            foreach (string d in new[] { "Format", "Tables", "Bd" }) Directory.CreateDirectory(Path.Combine(bin, "Config", "Systeme", d));
            return new configuration.OConfig(Path.Combine(bin, "genrha2008.exe"));
        }

        internal static string Dossier()
        {
            string d = Path.Combine(Path.GetTempPath(), "tt_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(d);
            return d;
        }

        /// <summary>Répond une fois à chaque fenêtre modale qui s'ouvre (null : la laisse) et en note les textes.</summary>
        internal sealed class Fermeur : IDisposable
        {
            public readonly List<string> Vus = new List<string>();
            /// <summary>
            /// A Windows Forms timer ticks on the UI thread whenever a message loop runs, including
            /// the loop inside a modal ShowDialog, so answers arrive while the caller is still
            /// waiting.
            /// </summary>
            readonly Timer t = new Timer { Interval = 150 };
            readonly HashSet<Form> vus = new HashSet<Form>();
            public Fermeur(Func<Form, DialogResult?> fRep)
            {
                t.Tick += (s, e) =>
                {
                    // The forms are copied to a list first because fRep may open or close modal
                    // forms itself, as responders that click a validate button do.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !vus.Contains(f)).ToList())
                    {
                        DialogResult? r = fRep(f);
                        // An unanswered form isn't added to vus, so later ticks offer it to fRep
                        // again.
                        if (r == null) continue;
                        vus.Add(f);
                        Vus.Add(Texte(f));
                        f.DialogResult = r.Value;
                    }
                };
                t.Start();
            }
            /// <summary>La réponse dépend des textes de la fenêtre.</summary>
            public static Fermeur SelonTexte(Func<string, DialogResult> fRep) { return new Fermeur(f => fRep(Texte(f))); }
            static string Texte(Control c)
            {
                FieldInfo fi = c.GetType().GetField("msgbox_text", NP);
                // Joins with '|' the control's Text, then its private msgbox_text field when the
                // type has one, then each child's text. A message box titled Erreur gives a string
                // starting Erreur|.
                return c.Text + "|" + (fi == null ? "" : fi.GetValue(c)) + "|" + string.Join("|", c.Controls.Cast<Control>().Select(Texte));
            }
            public void Dispose() { t.Dispose(); }
        }
    }
}
