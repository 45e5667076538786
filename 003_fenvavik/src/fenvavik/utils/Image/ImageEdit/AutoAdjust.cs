/*
 * Holds the Leadtools auto colour level type and flags for an automatic adjustment; the
 * two-argument constructor also sets CommandType to AUTOADJUST.
 */
using System;
using Leadtools.ImageProcessing.Color;

namespace fenvavik.utils.Image.ImageEdit
{
    /// <summary>
    /// Encapsula el autoajuste de una imagen
    /// </summary>
    [Serializable]
    public class AutoAdjust : EditCommand
    {

        private AutoColorLevelCommandType _cType;

        private AutoColorLevelCommandFlags _cFlag;

        public AutoColorLevelCommandType cType 
        {
            get { return _cType; } 
            set {_cType = value;}
        }
        public AutoColorLevelCommandFlags cFlag 
        {
            get { return _cFlag; }
            set { _cFlag = value; } 
        }
        /// <summary>
        /// Leaves both settings and CommandType at their defaults; CommandType is then REDEYES, the
        /// enum's zero value.
        /// </summary>
        public AutoAdjust()
        {
           
        }
        public AutoAdjust(AutoColorLevelCommandType t, AutoColorLevelCommandFlags aFlag)
        {
            this.cType = t;
            this.cFlag = aFlag;
            this.CommandType = ImageCommandType.AUTOADJUST;
        }
    }
}
