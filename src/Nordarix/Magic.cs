/*
 * Holds a controller's magic points, starting at a maximum of 100 with a floor of 0. SetVal clamps
 * the value it is given into range, and the percent methods convert to and from a fraction of
 * maxMp.
 */
using UnityEngine;

namespace Nordarix{
    public class Magic{
        public BaseController inst;
        public int maxMp;
		public int minMp;
        public int currentmp;

        private Magic(){
        }

        public Magic(BaseController inst){
            this.inst = inst;
            this.maxMp = 100;
			this.minMp = 0;
			this.currentmp = maxMp;			// cur
			
        }

        ~Magic(){
            this.inst = null;
        }
		
		public float GetMagicPercent(){
			return (float)this.currentmp / (float)this.maxMp;		
		}
		/// <summary>
		/// Truncates and does not clamp, so 0.555 × 100 gives 55.
		/// </summary>
		public void SetMagicPercent(float percent)
		{
			this.currentmp = (int)(this.maxMp * percent);
		}
        public void SetVal(int val, string causeinfo){
			this.currentmp = val;

			if(this.currentmp > this.maxMp){
				// auto fit max val
				this.currentmp = this.maxMp;
			}

			// minMp is applied only when it is positive.
			if(this.minMp > 0 && this.currentmp < this.minMp){
				// auto fit min val
				this.currentmp = this.minMp;
			}

			if(this.currentmp < 0){
				// auto fit min val
				this.currentmp = 0;
			}
        }

		public bool IsWeak()
		{
			return (this.currentmp <= 0);                      
		}



    }
}
