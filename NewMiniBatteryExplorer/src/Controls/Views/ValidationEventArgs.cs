/*
 * Carries the result of validating user input in a view: a passed or failed code, the field it
 * concerns and a reason. The result is wrapped in EventArgs so it can travel with an event and be
 * read or replaced by its handlers.
 */
using System;

namespace NewMiniBatteryExplorer.Controls.Views
{
    public class ViewValidationResult
    {
        public enum ResultEnum {enPassed,enFailed};


        ResultEnum m_result;
        string m_reason;
        string m_fieldName;

        public ViewValidationResult(ResultEnum result, string str_fieldName, string str_reason)
        {
            m_result = result;
            m_fieldName = str_fieldName;
            m_reason = str_reason;
        }

        public ResultEnum ResultCode
        {
            get
            {
                return m_result;
            }
            set
            {
                m_result = value;
            }
        }

        public string FieldName
        {
            get
            {
                return m_fieldName;
            }
            set
            {
                m_fieldName = value;
            }
        }

        public string Reason
        {
            get
            {
                return m_reason;
            }
            set
            {
                m_reason = value;
            }
        }
    }

    public class ValidateUserInputEventArgs : EventArgs
    {
        ViewValidationResult m_res;

        /// <summary>
        /// A default-built argument starts as a pass with an empty field name and reason, so a
        /// handler that never sets a result leaves the input passed.
        /// </summary>
        public ValidateUserInputEventArgs()
        {
            m_res = new ViewValidationResult(ViewValidationResult.ResultEnum.enPassed, "", "");
        }

        public ValidateUserInputEventArgs(ViewValidationResult res)
        {
            m_res = res;
        }


        /// <summary>
        /// The setter swaps in a whole new result object; because ResultCode, FieldName and Reason
        /// are settable, a handler can also edit the existing one in place.
        /// </summary>
        public ViewValidationResult ValidationResult
        {
            get { return m_res; }
            set { m_res = value; }
        }

    }

}
