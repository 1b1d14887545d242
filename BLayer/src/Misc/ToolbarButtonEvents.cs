/*
 * Event arguments for the playback toolbar, carrying either a button action or a speed percentage.
 * Each constructor sets only one of them, so the other keeps its default: an Action of the enum's
 * zero value, or a speed of 0.
 */
using System;


namespace BLayer.Misc
{
    public class ToolbarButtonEvents : EventArgs
    {
        private EnumToolBarPlayback _Action;
        private float _SpeedPercentage = 0.00f;

        #region Constructor

        public ToolbarButtonEvents(float Speed)
        {
            this._SpeedPercentage = Speed;
        }

        public ToolbarButtonEvents(EnumToolBarPlayback PlaybackAction)
        {
            this._Action = PlaybackAction;
        }

        #endregion

        #region Properties

        public float SpeedPercentage
        {
            get { return this._SpeedPercentage; }
            set { this._SpeedPercentage = value; }
        }

        /// <summary>
        /// Has no setter, so the action can only be given through the constructor.
        /// </summary>
        public EnumToolBarPlayback Action
        {
            get { return this._Action; }
        }


        #endregion
    }
}
