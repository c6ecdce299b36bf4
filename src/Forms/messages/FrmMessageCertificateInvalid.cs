using System;
using System.Windows.Forms;
using JalvaTor.Carnet.Forms.certificate;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util;

namespace JalvaTor.Carnet.Forms.messages
{
    /// <summary>
    /// Exibição da mensagem que indica que dados do certificado diferem
    /// dos dados do cliente.
    /// </summary>
    public partial class FrmMessageCertificateInvalid : Form
    {
        private const string _suppurtInfo = "info_supportinfo";
        private readonly string _title;
        private readonly string _content;
        private readonly IGlobalResourceManager _globalRm;
        private readonly int _certificateId;
        private readonly FrmCertificates _frmCertificates;
        private bool _isOpenEditor;

        /// <summary>
        /// Mensagem que indica que certificado está mapeado para um cliente diferente 
        /// </summary>
        /// <param name="title">chave para popular o titulo da tela</param>
        /// <param name="content">chave para popular o conteúdo da descrição do problema contido</param>
        /// <param name="id">id do certificado</param>
        /// <param name="frmCertificates">Tela de certificados, opcional, para abrir o editor após apareentar a mensagem</param>
        public FrmMessageCertificateInvalid(string title, string content, int id, FrmCertificates frmCertificates) : this()
        {
            // Title and content are resource keys. They are turned into text only in Load.
            _title = title;
            _content = content;
            _globalRm = GlobalContextService.GetGlobalResourseManager();
            _certificateId = id;
            _frmCertificates = frmCertificates;
        }

        /// <summary>
        /// Construtor apenas para ser usado internamente, esse construtor não chama os métodos para definir os valores dos componentes.
        /// </summary>
        private FrmMessageCertificateInvalid()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Evento de inicialização do formulário.
        /// </summary>
        /// <param name="sender">Componente que chamou o método</param>
        /// <param name="e">objeto de parametro do evento chamado</param>
        private void FrmMessageCertificateInvalid_Load(object sender, EventArgs e)
        {
            Text = _globalRm.GetString(_title);
            var content = _globalRm.GetString(_content);
            // Adds a final period when it is missing: "Dados diferem" becomes "Dados diferem.",
            // and a text already ending in "." is kept as is.
            lbContent.Text = !content.EndsWith(".") ? (content + ".") : content;
            lbSupportInfo.Text = _globalRm.GetString(_suppurtInfo);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnEditorOpen_Click(object sender, EventArgs e)
        {
            // Hide first so the dialog is already gone from the screen while the editor opens from
            // the FormClosed handler.
            Hide();
            // Set the flag before Close, because the FormClosed handler reads it. Closing by OK or
            // by the window's close box leaves it false, so the editor is not opened.
            _isOpenEditor = true;
            Close();
        }

        private void FrmMessageCertificateInvalid_FormClosed(object sender, FormClosedEventArgs e)
        {
            // A null certificates screen is allowed; then the dialog only closes.
            if (_frmCertificates != null && _isOpenEditor)
            {
                _frmCertificates.EditInvalidCertificate(_certificateId);
            }
        }
    }
}
