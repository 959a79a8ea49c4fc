/*
 * Shows a fixed, topmost waiting dialog with no close box. StartWait blocks its calling thread in
 * Application.Run until the form closes. StopWait raises the _Arret flag from another thread, then
 * posts Close to the form's own thread with BeginInvoke once a window handle exists.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZALLELOR.MOFDll
{
    /// <summary>
    /// Fenêtre d'attente : StartWait l'affiche sur le fil qui l'appelle (un fil à part, lancé par
    /// l'appelant) jusqu'à ce que StopWait la ferme depuis un autre fil.
    /// </summary>
    public class dlgWait : Form
    {
        private Label lblLibelle;
        /// <summary>
        /// A StopWait that runs before StartWait makes StartWait return without showing anything.
        /// </summary>
        private bool _Arret = false;

        public dlgWait()
        {
            lblLibelle = new Label();
            lblLibelle.Dock = DockStyle.Fill;
            lblLibelle.TextAlign = ContentAlignment.MiddleCenter;
            lblLibelle.Text = "Traitement en cours. Veuillez patientez...";
            Controls.Add(lblLibelle);
            Text = "Zenrevio Office";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            ClientSize = new Size(360, 80);
            // Covers a StopWait that skipped BeginInvoke because the handle was not yet created.
            Shown += (s, e) => { if (_Arret) Close(); };
        }

        public string Libelle
        {
            get { return lblLibelle.Text; }
            set { lblLibelle.Text = value; }
        }

        public void StartWait()
        {
            if (!_Arret)
            {
                Application.Run(this);
            }
        }

        public void StopWait()
        {
            _Arret = true;
            if (IsHandleCreated)
            {
                BeginInvoke(new Action(Close));
            }
        }
    }
}
