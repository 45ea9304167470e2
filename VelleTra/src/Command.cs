/*
 * Base for host commands that appear as buttons. A subclass calls CreateButton once with the host
 * application; it registers a button definition and hooks its execute event to the virtual
 * ButtonDefinition_OnExecute. That method does nothing unless a subclass overrides it. The
 * application and button fields stay null until CreateButton has run.
 */
using Inventor;
using System.Windows.Forms;

using GalveVio;


namespace VelleTra
{
    abstract class Command
    {
        #region Constructor/Destructor

        public Command()
        {
            m_application = null;
            m_buttonDefinition = null;
        }

        #endregion Constructor/Destructor

        #region Button

        /// <summary>
        /// Defines the command's button through the host, with the one icon as its small and large
        /// image, and routes the button's execution to ButtonDefinition_OnExecute.
        /// </summary>
        public void CreateButton(Inventor.Application application, string displayName, string internalName, CommandTypesEnum commandType,
            string clientId, string description, string tooltip, string helpString, IPictureDisp icon, ButtonDisplayEnum buttonDisplay, bool autoAddToGUI)
        {
            m_application = application;
            m_buttonDefinition = application.CommandManager.ControlDefinitions.AddButtonDefinition(displayName, internalName, commandType,
                clientId, description, tooltip, icon, icon, buttonDisplay);
            // The delegate is kept in a field so the command holds a reference to the exact
            // instance it attached to the event.
            m_buttonDefinition_OnExecute_Delegate = new ButtonDefinitionSink_OnExecuteEventHandler(ButtonDefinition_OnExecute);
            m_buttonDefinition.OnExecute += m_buttonDefinition_OnExecute_Delegate;
        }

        #endregion Button

        #region ButtonDefinition Events

        /// <summary>
        /// The host calls this when the button is run; the base body is empty, so a command does
        /// something only by overriding it.
        /// </summary>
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

        /// <summary>
        /// Both are null from the constructor until CreateButton sets them, so the ButtonDefinition
        /// property returns null before then.
        /// </summary>
        protected Inventor.Application m_application;
        protected ButtonDefinition m_buttonDefinition;
        ButtonDefinitionSink_OnExecuteEventHandler m_buttonDefinition_OnExecute_Delegate;

        #endregion Data Members

    }

}
