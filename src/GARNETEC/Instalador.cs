/*
 * Builds the dialog's controls in code and, only when OK is clicked or Enter is pressed, copies
 * the trimmed address and the number into the public fields before closing with DialogResult.OK;
 * Cancel, Escape or the close box leave every field at its initial value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GARNETEC
{
    /// <summary>
    /// Installer dialog: asks for the portal's address and this meter's id. The values are read
    /// after it closes; rollback stays true unless OK closed it.
    /// </summary>
    public class Instalador : Form
    {
        public string URLPortal = string.Empty;
        public int idBilhetador;
        public bool rollback = true;

        private TextBox txtURLPortal;
        private NumericUpDown numIdBilhetador;

        public Instalador()
        {
            Text = "Instalação do GARNETEC";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(360, 150);

            Label lblURLPortal = new Label { Text = "Endereço do portal:", Location = new Point(12, 15), AutoSize = true };
            txtURLPortal = new TextBox { Location = new Point(12, 35), Width = 336 };

            Label lblIdBilhetador = new Label { Text = "Código do bilhetador:", Location = new Point(12, 65), AutoSize = true };
            // The range 0 to int.MaxValue means the cast to int in btnOK_Click cannot overflow and
            // the id is never negative.
            numIdBilhetador = new NumericUpDown { Location = new Point(12, 85), Width = 120, Minimum = 0, Maximum = int.MaxValue };

            // Unlike Cancel, OK has no DialogResult of its own: the click handler must fill the
            // fields first and then set the form's DialogResult, which closes it.
            Button btnOK = new Button { Text = "OK", Location = new Point(192, 115), Width = 75 };
            btnOK.Click += btnOK_Click;

            Button btnCancelar = new Button { Text = "Cancelar", Location = new Point(273, 115), Width = 75, DialogResult = DialogResult.Cancel };

            AcceptButton = btnOK;
            CancelButton = btnCancelar;

            Controls.AddRange(new Control[] { lblURLPortal, txtURLPortal, lblIdBilhetador, numIdBilhetador, btnOK, btnCancelar });
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // An empty or blank box gives an empty address; nothing is rejected here.
            URLPortal = txtURLPortal.Text.Trim();
            idBilhetador = (int)numIdBilhetador.Value;
            rollback = false;

            DialogResult = DialogResult.OK;
        }
    }
}
