/*
 * Holds a voice message's code, duration, text and a listened flag; both constructors start the
 * flag as false.
 */
using UnityEngine;

namespace DORVOZA.CCHalf.Model
{
    public class Voice
    {
        public string vcode;
        public int duration;
        public bool islisten;
        public string text;
        
        public Voice()
        {
            islisten = false;
        }
        
        public Voice(string vcode, int duration, string text):this()
        {
            this.vcode = vcode;
            this.duration = duration;
            this.text = text;
        }
    }
}
