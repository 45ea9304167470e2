using Inventor;
using System.Windows.Forms;

using GalveVio;
using GalveVio.Utility;


namespace VelleTra
{
    /// <summary>
    /// Base for ribbon commands; a subclass fills the application and button definition and
    /// overrides the execute handler.
    /// </summary>
    abstract class Command
    {
        #region Constructor/Destructor

        public Command()
        {
            // Both stay null until a subclass sets them, so ButtonDefinition returns null before
            // then.
            m_application = null;
            m_buttonDefinition = null;
        }

        #endregion Constructor/Destructor

        #region ButtonDefinition Events

        protected virtual void ButtonDefinition_OnExecute(NameValueMap context)
        {

        }

        #endregion ButtonDefinition Events

        #region Command Properties

        public ButtonDefinition ButtonDefinition
        {
            get { return m_buttonDefinition; }
        }

        #endregion Command Properties

        #region Data Members

        protected Inventor.Application m_application;
        protected ButtonDefinition m_buttonDefinition;
        ButtonDefinitionSink_OnExecuteEventHandler m_buttonDefinition_OnExecute_Delegate;

        #endregion Data Members

    }

}
