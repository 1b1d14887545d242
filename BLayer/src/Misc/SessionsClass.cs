/*
 * Holds the string currently chosen in a session; App exposes one shared instance as UserSessions.
 */
using BLayer.VOW.Entities;

namespace BLayer.Misc
{
    public class SessionsClass
    {
        public SessionsClass()
        {
        }


        private StringBO _CurrentString = null;

        public StringBO CurrentString
        {
            get { return _CurrentString; }
            set { _CurrentString = value; }
        }
    }
}
