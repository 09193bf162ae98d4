/*
 * Defines channel and region codes and the Picos container. Picos holds a min list and a max list
 * of integers, plus per-side averages and flags. The lists, averages and flags are set and reset
 * independently, so clearing one group leaves the others untouched.
 */
using System.Collections.Generic;

namespace TelreVex.Model
{
    public class HitClass
    {
        /// <summary>
        /// Both enums use ushort with a zero member, so an unset field defaults to Nenhum or
        /// Nenhuma.
        /// </summary>
        public enum Canal : ushort
        {
            Nenhum = 0,
            LateralEsquerdo = 1,
            LateralDireito = 2,
            AnteriorEsquerdo = 3,
            AnteriorDireito = 4,
            PosteriorEsquerdo = 5,
            PosteriorDireito = 6
        }
        public enum Regiao : ushort
        {
            Nenhuma = 0,
            Lateral = 1,
            AePd = 2,
            PeAd = 3
        }
        public class Picos
        {
            private List<int> minList = new List<int>();
            private List<int> maxList = new List<int>();

            public double mediaMin = 0;
            public double mediaMax = 0;
            public bool pontosOutMin = false;
            public bool pontosOutMax = false;

            /// <summary>
            /// Stores the caller's list references, not copies, so later changes the caller makes
            /// to those lists show up here.
            /// </summary>
            public void SetPicos(List<int> minList, List<int> maxList)
            {
                this.minList = minList;
                this.maxList = maxList;
            }
            /// <summary>
            /// Unlike SetPicos, this copies the elements into a fresh list, so the caller's list
            /// stays separate from the stored one.
            /// </summary>
            public void SetPicoMin(List<int> minList)
            {
                this.minList = new List<int>();
                for (int i = 0; i < minList.Count; i++)
                {
                    this.minList.Add(minList[i]);
                }
            }

            public void SetPicoMax(List<int> maxList)
            {
                this.maxList = new List<int>();
                for (int i = 0; i < maxList.Count; i++)
                {
                    this.maxList.Add(maxList[i]);
                }
            }
            /// <summary>
            /// Returns the stored list itself, so a caller that edits it changes this object's
            /// data.
            /// </summary>
            public List<int> GetMin()
            {
                return minList;
            }
            public List<int> GetMax()
            {
                return maxList;
            }
            /// <summary>
            /// True only when both lists have at least one entry; one empty list makes it false.
            /// </summary>
            public bool GetStatus()
            {
                return ((minList.Count > 0) && (maxList.Count > 0));
            }

            /// <summary>
            /// Clears only the flags; the lists and averages are kept.
            /// </summary>
            public void ResetPontosOut()
            {
                pontosOutMin = false;
                pontosOutMax = false;
            }

            public void ResetMedia()
            {
                mediaMin = 0;
                mediaMax = 0;
            }
        }
    }
}
