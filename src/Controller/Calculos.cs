/*
 * Finds peaks and valleys in sampled channels and derives measures from them: a dominant frequency
 * from an FFT, runs of nystagmus beats, stroke velocities, amplitudes, latencies, gain, asymmetry
 * and hit rates against a reference channel. Peak and valley positions pass between methods as
 * lists of sample indices (minList, maxList), often by ref so a method can prune or replace them.
 * Each index is used with both canal and times, so the two lists must line up sample by sample.
 * FindNistagmusOnPeaksAndValleys returns a start slot and beat count, and the first
 * CalculaVACLNistagmus overload takes that same pair. Most public methods catch every exception
 * and return zero, false or an empty result, usually after printing it.
 */
using MathNet.Numerics.IntegralTransforms;
using MathNet.Numerics.Statistics;
using static TelreVex.Model.AldaraClass;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;

namespace TelreVex.Controller
{
    /// <summary>
    /// Contém métodos para calcular informações sobre os resultados
    /// </summary>
    public sealed class Calculos
    {
        /// <summary>
        /// Gera sinal discreto com os picos e vales 
        /// </summary>
        /// <param name="canal">list com os resultados</param>
        /// <param name="intervalo">de quantos em quantos resultados eu pego no canal</param>
        /// <returns></returns>
        private static List<double> GeraSinalDiscreto(List<double> canal, int intervalo)
        {
            List<double> temp = new List<double>();

            // Keeps every intervalo-th sample starting at index 0, so 10 samples with intervalo 3
            // give the samples at 0, 3, 6 and 9. Decimated index k therefore maps back to original
            // index k * intervalo, which the peak finders rely on when they widen a hit back into
            // the full signal. intervalo must be positive, because with 0 the index never
            // advances.
            for (int i = 0; i < canal.Count; i = i + intervalo)
                temp.Add(canal[i]);

            return temp;
        }

        /// <summary>
        /// Método que calcula a frequencia do harm
        /// </summary>
        /// <param name="sinal">Resultados do teste</param>
        /// <param name="sampleRate">Sample rate da amostra</param>
        /// <returns>valor da frequencia</returns>
        public static double IdentificaFrequencia(List<double> sinal, int sampleRate)
        {
            try
            {
                // The buffer is two entries longer than the signal, and the extra trailing slots
                // keep the default Complex zero, so the transform runs over sinal.Count + 2
                // points.
                Complex[] inputSignal = new Complex[sinal.Count + 2];

                for (int i = 0; i < inputSignal.Length; i++)
                {
                    if (i < sinal.Count)
                        inputSignal[i] = new Complex(sinal[i], 0);
                }

                // Transforms the buffer in place, so from here on each slot holds a frequency bin
                // rather than a time sample.
                Fourier.Forward(inputSignal, FourierOptions.Matlab);

                //converting time to the frequency spectrum
                List<double> valuePerSample = new List<double>();

                // Bin spacing is computed from the signal length rather than the padded buffer
                // length, so bin i is read as i * sampleRate / sinal.Count Hz; 1000 samples at 50
                // Hz give 0.05 Hz per bin.
                int NFFT = sinal.Count;

                double freqPerSample = (double)sampleRate / NFFT;

                // Remembers the first bin that falls inside the band, so a position inside
                // valuePerSample can be turned back into a bin number by adding it.
                int tempArrayCounter = 0;

                // Scans only the lower half of the bins, skips bin 0, and keeps bins whose
                // frequency lies strictly between 0.2 and 1.0. At 0.05 Hz per bin that is bins 5
                // to 19, because bin 4 is exactly 0.2 and bin 20 exactly 1.0, and tempArrayCounter
                // becomes 5.
                for (int i = 1; i < inputSignal.Length / 2; i++)
                {
                    if (i * freqPerSample > 0.2 && i * freqPerSample < 1.0)
                    {
                        if (tempArrayCounter == 0)
                            tempArrayCounter = i;

                        // Only the real part of each bin is stored, so a bin's score can be
                        // negative, which is why both extremes are checked below.
                        valuePerSample.Add(inputSignal[i].Real);
                    }
                }

                // Index of the largest stored value shifted back to a bin number; if no bin fell
                // in the band the list is empty, Max throws, and the catch reports 0.
                int position = valuePerSample.IndexOf(valuePerSample.Max()) + tempArrayCounter;

                int position2 = valuePerSample.IndexOf(valuePerSample.Min()) + tempArrayCounter;

                // Picks whichever extreme has the larger magnitude: with a maximum of 3 and a
                // minimum of -5 the bin of the minimum wins; on equal magnitude the maximum is
                // kept.
                if (valuePerSample.Max() < Math.Abs(valuePerSample.Min()))
                    position = position2;

                // Converts the winning bin to Hz: bin 8 at 0.05 Hz per bin gives 0.4 Hz.
                double frequency = position * freqPerSample;

                return frequency;
            }
            catch
            {
                // Any failure, including an empty signal or an empty band, reports a frequency of
                // 0.
                return 0;
            }
        }

        /// <summary>
        /// Método que encontra os máximos e os mínimos dos resultados
        /// </summary>
        /// <param name="canal">Resultados</param>
        /// <param name="offsetPosicoes">offset entre os valores</param>
        /// <param name="minList">lista de valores mínimos</param>
        /// <param name="maxList">lista de valores máximos</param>
        /// <param name="filtroTresholdLH">treshold entre as frequencias low e high</param>
        /// <param name="intervalo">intervalo entre os valores de análise</param>
        public static void FindPeaksAndValleys(List<double> canal, int offsetPosicoes, ref List<int> minList, ref List<int> maxList,
             double filtroTresholdLH, int intervalo)
        {
            // Results are appended to the caller's minList and maxList, which are not cleared
            // here, and each stored index carries offsetPosicoes; the pruning steps below subtract
            // it again before reading canal.
            try
            {
                List<double> temp = new List<double>();

                for (int i = 0; i < canal.Count; i++)
                {
                    temp.Add(canal[i] + 100);
                }

                List<double> tempDiscreto = new List<double>();

                // Decimates the lifted copy; canal itself stays untouched and is used later to
                // refine each hit at full resolution.
                tempDiscreto = GeraSinalDiscreto(temp, intervalo);

                // Traverse for all elements except first and last
                for (int i = 1; i < tempDiscreto.Count - 1; i++)
                {
                    // Each pass tests the three-sample window centred on decimated index i; the
                    // first and last decimated samples are never centres because they lack a
                    // neighbour.
                    List<double> valores = new List<double>();
                    valores.Add(tempDiscreto[i - 1]);
                    valores.Add(tempDiscreto[i]);
                    valores.Add(tempDiscreto[i + 1]);

                    double maxV = valores.Max();
                    double minV = valores.Min();
                    double medianaV = valores[1];

                    double somatorio = valores[0] + valores[1] + valores[2];
                    double contador = valores.Count;

                    double posSenoideP = (maxV - minV) / (somatorio - minV * contador);

                    double apenasPSP = (maxV - minV) / (maxV * contador - somatorio);

                    double posSenoideV = (medianaV - minV) / (somatorio - minV * contador);

                    double apenasPSV = (maxV - medianaV) / (maxV * contador - somatorio);

                    // HPFP equals 3 / (3 + total drop from the window maximum to the three
                    // samples); it is 1 for a flat window and shrinks as the neighbours fall
                    // further below the maximum. For 101, 104, 102 the drops are 3, 0 and 2, so
                    // HPFP is 3 / 8 = 0.375.
                    double HPFP = contador / ((maxV + 1) * contador - somatorio);

                    // HPFV is the mirror measure, 3 / (3 + total rise of the three samples above
                    // the window minimum); for 104, 101, 103 the rises are 3, 0 and 2, giving
                    // 0.375.
                    double HPFV = (contador) / (somatorio + (1 - minV) * contador);

                    // posSenoideV and posSenoideP share a denominator and differ only in medianaV
                    // against maxV, so they are equal exactly when the centre sample is the window
                    // maximum; likewise the apenas pair is equal when the centre is the minimum. A
                    // flat window makes both ratios 0 / 0 = NaN, and NaN never equals NaN, so
                    // neither branch runs. For 101, 104, 102 both P ratios are 3 / 4.
                    if (posSenoideV == posSenoideP)
                    {
                        // The peak candidate is kept only when HPFP is positive and below
                        // filtroTresholdLH, so a larger threshold admits shallower peaks; with
                        // threshold 0.5 the example value 0.375 passes.
                        if (HPFP > 0 && HPFP < filtroTresholdLH)
                        {
                            List<double> tempMaxList2 = new List<double>();
                            // Refines the hit in the full-resolution canal over original indices
                            // from (i - 1) * intervalo up to but excluding (i + 1) * intervalo,
                            // stopping early at the end of canal. With intervalo 5 and i 4 the
                            // span is indices 15 to 24.
                            for (int j = (i) * intervalo - intervalo; j < (i) * intervalo + intervalo; j++)
                            {
                                if (j < canal.Count)
                                    tempMaxList2.Add(canal[j]);
                                else
                                    break;
                            }
                            // The position of the largest sample in the span becomes an index of
                            // canal by adding the span start (i - 1) * intervalo, then
                            // offsetPosicoes is added. IndexOf returns the first match, so ties go
                            // to the earliest sample; a maximum at span position 3 in the example
                            // gives 15 + 3 + offsetPosicoes.
                            maxList.Add(tempMaxList2.IndexOf(tempMaxList2.Max()) + ((i - 1) * intervalo) + offsetPosicoes);
                        }
                    }
                    else if (apenasPSV == apenasPSP)
                    {
                        if (HPFV > 0 && HPFV < filtroTresholdLH)
                        {
                            List<double> tempMinList2 = new List<double>();
                            for (int j = (i) * intervalo - intervalo; j < (i) * intervalo + intervalo; j++)
                            {
                                if (j < canal.Count)
                                    tempMinList2.Add(canal[j]);
                                else
                                    break;
                            }
                            // Same refinement for a valley, taking the first smallest sample in
                            // the two-interval span.
                            minList.Add(tempMinList2.IndexOf(tempMinList2.Min()) + ((i - 1) * intervalo) + offsetPosicoes);
                        }
                    }
                }

                // Removes repeated indices, which appear when neighbouring windows refine to the
                // same sample; the first copy is kept, order is preserved, and j steps back after
                // each removal so the element that slid into slot j is still checked.
                for (int i = 0; i < minList.Count; i++)
                {
                    for (int j = i + 1; j < minList.Count; j++)
                    {
                        if (minList[i] == minList[j])
                        {
                            minList.RemoveAt(j);
                            j--;
                        }
                    }
                }

                // Same duplicate removal for the peaks.
                for (int i = 0; i < maxList.Count; i++)
                {
                    for (int j = i + 1; j < maxList.Count; j++)
                    {
                        if (maxList[i] == maxList[j])
                        {
                            maxList.RemoveAt(j);
                            j--;
                        }
                    }
                }

                // Where two consecutive valleys both come before peak slot i, only the lower one
                // is kept, pushing the lists toward valley-peak alternation; canal is read after
                // subtracting offsetPosicoes. Example with offset 0: valleys 10 and 18 before a
                // peak at 25, with canal[10] = -3 and canal[18] = -1, drop 18. When the earlier
                // valley is dropped instead, i steps back so the survivor, now at slot i, is
                // tested against the next valley.
                for (int i = 0; i < minList.Count - 1; i++)
                {
                    if (i < maxList.Count)
                    {
                        if (minList[i] < maxList[i] && minList[i + 1] < maxList[i])
                        {
                            if (canal[minList[i] - offsetPosicoes] < canal[minList[i + 1] - offsetPosicoes])
                            {
                                minList.RemoveAt(i + 1);
                            }
                            else
                            {
                                minList.RemoveAt(i);
                                i--;
                            }
                        }
                    }
                }

                // Mirror rule for peaks: of two consecutive peaks that both precede valley slot i,
                // the higher one stays.
                for (int i = 0; i < maxList.Count - 1; i++)
                {
                    if (i < minList.Count)
                    {
                        if (maxList[i] < minList[i] && maxList[i + 1] < minList[i])
                        {
                            if (canal[maxList[i] - offsetPosicoes] > canal[maxList[i + 1] - offsetPosicoes])
                            {
                                maxList.RemoveAt(i + 1);
                            }
                            else
                            {
                                maxList.RemoveAt(i);
                                i--;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only printed, and whatever was already appended to minList and
                // maxList stays there.
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Busca o nistagmo na lista de picos e vales
        /// </summary>
        /// <param name="canal">Resultados</param>
        /// <param name="times">Valores de tempo de cada resultado</param>
        /// <param name="minList">Picos do resultado</param>
        /// <param name="maxList">Vales do resultado</param>
        /// <param name="sentido">Sentido de rotação</param>
        /// <param name="posicaoInicioMelhorNistagmo">Posição no resultado do início do melhor nistágmo</param>
        /// <param name="countBatimentos">Quantidade de batimentos do nistágmo</param>
        /// <param name="frequencia">Frequencia calculada</param>
        /// <param name="filtroDesvio">Valor máximo do deslocamento de tempo entre batimentos</param>
        /// <param name="filtroAmplitude">Valor mínimo de amplitude do batimento</param>
        /// <returns></returns>
        public static bool FindNistagmusOnPeaksAndValleys(List<double> canal, List<double> times, ref List<int> minList, ref List<int> maxList,
             ref string sentido, ref int posicaoInicioMelhorNistagmo, ref int countBatimentos, ref double frequencia, double filtroDesvio, double filtroAmplitude)
        {

            try
            {
                // Every output is reset first, so a search that finds nothing or fails does not
                // hand back values from an earlier call.
                sentido = "";
                posicaoInicioMelhorNistagmo = 0;
                countBatimentos = 0;
                frequencia = 0;

                List<double> tempAmplitudeDireito = new List<double>();

                List<double> tempAmplitudeEsquerdo = new List<double>();

                List<double> tempVelocidadeEsquerdo = new List<double>();

                List<double> tempVelocidadeDireito = new List<double>();

                // For each valley, the first peak after it in maxList order forms a rising stroke.
                // Its amplitude and its amplitude divided by the elapsed time in times are stored.
                // A valley with no later peak adds nothing, so these lists can be shorter than
                // minList. Example: canal 1.0 at the valley and 4.0 at the peak, 0.5 apart in
                // times, give amplitude 3 and velocity 6.
                for (int j = 0; j < minList.Count; j++)
                {
                    for (int i = 0; i < maxList.Count; i++)
                    {
                        if (maxList[i] > minList[j])
                        {
                            double tempV1 = canal[minList[j]];
                            double tempV2 = canal[maxList[i]];
                            double amplitude = Math.Abs(tempV2 - tempV1);
                            double dureza = Math.Abs(times[maxList[i]] - times[minList[j]]);
                            double velocidade = amplitude / dureza;
                            tempAmplitudeEsquerdo.Add(amplitude);
                            tempVelocidadeEsquerdo.Add(velocidade);
                            break;
                        }
                    }
                }

                // Mirror pass for falling strokes: each peak is paired with the first later valley
                // in minList order.
                for (int j = 0; j < maxList.Count; j++)
                {
                    for (int i = 0; i < minList.Count; i++)
                    {
                        if (minList[i] > maxList[j])
                        {
                            double tempV1 = canal[minList[i]];
                            double tempV2 = canal[maxList[j]];
                            double amplitude = Math.Abs(tempV2 - tempV1);
                            double dureza = Math.Abs(times[minList[i]] - times[maxList[j]]);
                            double velocidade = amplitude / dureza;
                            tempAmplitudeDireito.Add(amplitude);
                            tempVelocidadeDireito.Add(velocidade);
                            break;
                        }
                    }
                }

                List<int> tempInitList2 = new List<int>();

                List<int> tempInitList3 = new List<int>();

                // Looks for three consecutive rising strokes whose velocities differ pairwise by
                // less than filtroDesvio and whose amplitudes all exceed filtroAmplitude.
                // Amplitude divided by velocity equals the stroke duration, so the 1.2 test caps
                // each duration in the units of times. Example with filtroDesvio 2 and
                // filtroAmplitude 1: velocities 6, 7 and 6.5 with amplitudes near 3 over 0.5 each
                // pass every test.
                for (int i = 0; i < tempVelocidadeEsquerdo.Count - 2; i++)
                {
                    if (Math.Abs(tempVelocidadeEsquerdo[i] - tempVelocidadeEsquerdo[i + 1]) < filtroDesvio &&
                        Math.Abs(tempVelocidadeEsquerdo[i + 1] - tempVelocidadeEsquerdo[i + 2]) < filtroDesvio && tempAmplitudeEsquerdo[i] > filtroAmplitude &&
                        tempAmplitudeEsquerdo[i + 1] > filtroAmplitude && tempAmplitudeEsquerdo[i + 2] > filtroAmplitude && Math.Abs(tempAmplitudeEsquerdo[i] / tempVelocidadeEsquerdo[i]) < 1.2 &&
                        Math.Abs(tempAmplitudeEsquerdo[i + 1] / tempVelocidadeEsquerdo[i + 1]) < 1.2 && Math.Abs(tempAmplitudeEsquerdo[i + 2] / tempVelocidadeEsquerdo[i + 2]) < 1.2)
                    {
                        List<double> deltaEsquerdo = new List<double>();

                        // Then checks the beat shape by sample count. For the first peak after
                        // valley i, the rise from minList[i] must be longer than the fall to
                        // minList[i + 1]. The same must hold for the first peak after minList[i +
                        // 1] and minList[i + 2]. Only then is i recorded as the start of a left
                        // triple. Valleys at 100 and 140 with a peak at 130 pass the first check,
                        // since 30 exceeds 10.
                        for (int j = 0; j < maxList.Count; j++)
                        {
                            if (maxList[j] > minList[i])
                            {
                                if (Math.Abs(maxList[j] - minList[i]) > Math.Abs(minList[i + 1] - maxList[j]))
                                {
                                    for (int k = j; k < maxList.Count; k++)
                                    {
                                        if (maxList[k] > minList[i + 1])
                                        {
                                            if (Math.Abs(maxList[k] - minList[i + 1]) > Math.Abs(minList[i + 2] - maxList[k]))
                                            {
                                                tempInitList2.Add(i);
                                                break;
                                            }
                                            else
                                                break;
                                        }
                                    }
                                    break;
                                }
                                else
                                    break;
                            }
                        }
                    }
                }

                // Mirror search on falling strokes starting at peak i: three similar strokes whose
                // fall from each peak to the first later valley lasts longer in samples than the
                // rise from that valley to the next peak; matches go to tempInitList3.
                for (int i = 0; i < tempVelocidadeDireito.Count - 2; i++)
                {
                    if (Math.Abs(tempVelocidadeDireito[i] - tempVelocidadeDireito[i + 1]) < filtroDesvio &&
                        Math.Abs(tempVelocidadeDireito[i + 1] - tempVelocidadeDireito[i + 2]) < filtroDesvio && tempAmplitudeDireito[i] > filtroAmplitude &&
                        tempAmplitudeDireito[i + 1] > filtroAmplitude && tempAmplitudeDireito[i + 2] > filtroAmplitude && Math.Abs(tempAmplitudeDireito[i] / tempVelocidadeDireito[i]) < 1.2 &&
                        Math.Abs(tempAmplitudeDireito[i + 1] / tempVelocidadeDireito[i + 1]) < 1.2 && Math.Abs(tempAmplitudeDireito[i + 2] / tempVelocidadeDireito[i + 2]) < 1.2)
                    {
                        List<double> delta2 = new List<double>();

                        for (int j = 0; j < minList.Count; j++)
                        {
                            if (minList[j] > maxList[i])
                            {
                                if (Math.Abs(minList[j] - maxList[i]) > Math.Abs(maxList[i + 1] - minList[j]))
                                {
                                    for (int k = j; k < minList.Count; k++)
                                    {
                                        if (minList[k] > maxList[i + 1])
                                        {
                                            if (Math.Abs(minList[k] - maxList[i + 1]) > Math.Abs(maxList[i + 2] - minList[k]))
                                            {
                                                tempInitList3.Add(i);
                                                break;
                                            }
                                            else
                                                break;
                                        }
                                    }
                                    break;
                                }
                                else
                                    break;
                            }
                        }
                    }
                }

                List<int> minSentido1 = new List<int>();
                List<int> maxSentido1 = new List<int>();
                List<int> minSentido2 = new List<int>();
                List<int> maxSentido2 = new List<int>();

                // Collects the three valleys of every accepted left triple without repeats, so
                // overlapping triples starting at slots 3 and 4 contribute the valleys at slots 3,
                // 4, 5 and 6 once each.
                for (int j = 0; j < tempInitList2.Count; j++)
                {
                    if (!minSentido1.Contains(minList[tempInitList2[j]]))
                        minSentido1.Add(minList[tempInitList2[j]]);

                    if (!minSentido1.Contains(minList[tempInitList2[j] + 1]))
                        minSentido1.Add(minList[tempInitList2[j] + 1]);

                    if (!minSentido1.Contains(minList[tempInitList2[j] + 2]))
                        minSentido1.Add(minList[tempInitList2[j] + 2]);
                }

                // Pairs each collected valley, in collection order, with the first peak after it
                // in maxList, giving the rising strokes of the left side.
                for (int i = 0; i < minSentido1.Count; i++)
                {
                    for (int j = 0; j < maxList.Count; j++)
                    {
                        if (maxList[j] > minSentido1[i])
                        {
                            maxSentido1.Add(maxList[j]);
                            break;
                        }
                    }
                }

                // Mirror collection for the right side: the peaks of every accepted triple, once
                // each.
                for (int j = 0; j < tempInitList3.Count; j++)
                {
                    if (!maxSentido2.Contains(maxList[tempInitList3[j]]))
                        maxSentido2.Add(maxList[tempInitList3[j]]);

                    if (!maxSentido2.Contains(maxList[tempInitList3[j] + 1]))
                        maxSentido2.Add(maxList[tempInitList3[j] + 1]);

                    if (!maxSentido2.Contains(maxList[tempInitList3[j] + 2]))
                        maxSentido2.Add(maxList[tempInitList3[j] + 2]);
                }

                // Pairs each collected peak with the first valley after it in minList.
                for (int i = 0; i < maxSentido2.Count; i++)
                {
                    for (int j = 0; j < minList.Count; j++)
                    {
                        if (minList[j] > maxSentido2[i])
                        {
                            minSentido2.Add(minList[j]);
                            break;
                        }
                    }
                }

                // Each side's stroke velocities are summed; the larger sum wins, so both more
                // beats and faster beats push a side ahead.
                double vaclSentido1 = 0;

                double vaclSentido2 = 0;

                for (int i = 0; i < minSentido1.Count; i++)
                {
                    double tempV2 = canal[minSentido1[i]];
                    double tempV3 = canal[maxSentido1[i]];
                    double amplitude = Math.Abs(tempV3 - tempV2);
                    double dureza = Math.Abs(times[maxSentido1[i]] - times[minSentido1[i]]);
                    double velocidade = amplitude / dureza;
                    vaclSentido1 = vaclSentido1 + velocidade;
                }

                for (int i = 0; i < maxSentido2.Count; i++)
                {
                    double tempV2 = canal[minSentido2[i]];
                    double tempV3 = canal[maxSentido2[i]];
                    double amplitude = Math.Abs(tempV3 - tempV2);
                    double dureza = Math.Abs(times[maxSentido2[i]] - times[minSentido2[i]]);
                    double velocidade = amplitude / dureza;
                    vaclSentido2 = vaclSentido2 + velocidade;
                }

                // The winning side's pairs replace the caller's lists through the ref parameters.
                // A tie, including no triple on either side with both sums at 0, clears the lists
                // the caller passed in and sets sentido to NA.
                if (vaclSentido1 > vaclSentido2)
                {
                    minList = minSentido1;
                    maxList = maxSentido1;
                    sentido = "Esquerda";
                }
                else if (vaclSentido1 < vaclSentido2)
                {
                    minList = minSentido2;
                    maxList = maxSentido2;
                    sentido = "Direita";
                }
                else
                {
                    minList.Clear();
                    maxList.Clear();
                    sentido = "NA";
                }

                // Sorted so the run search below walks the beats in time order.
                if (minList.Count > 0)
                    minList.Sort();

                if (maxList.Count > 0)
                    maxList.Sort();

                // These counters are shared by both side branches below; at most one branch runs.
                int tamanhoSequencia = 0;
                int melhorTamanho = 0;
                List<double> intervalosBatimentos = new List<double>();

                // Left side, where each beat is a valley followed by its peak.
                if (string.Equals(sentido, "Esquerda"))
                {
                    List<int> minimosFiltrados = new List<int>();
                    List<int> maximosFiltrados = new List<int>();

                    for (int i = 0; i < minList.Count; i++)
                    {
                        if (!minimosFiltrados.Contains(minList[i]))
                        {
                            minimosFiltrados.Add(minList[i]);

                            for (int j = 0; j < maxList.Count; j++)
                            {
                                if (maxList[j] > minimosFiltrados.Last())
                                {
                                    if (!maximosFiltrados.Contains(maxList[i]))
                                    {
                                        maximosFiltrados.Add(maxList[i]);
                                    }
                                    else
                                    {
                                        if (minimosFiltrados.Count > 0)
                                            minimosFiltrados.RemoveAt(minimosFiltrados.Count - 1);
                                    }

                                    break;
                                }
                            }
                        }
                    }

                    // Assigning through the ref parameters hands the filtered lists back to the
                    // caller as well as using them for the run search.
                    minList = minimosFiltrados;
                    maxList = maximosFiltrados;

                    // Finds the longest run of consecutive beats whose fall (max → next min) is
                    // shorter than their rise (min → max). tamanhoSequencia is the current run
                    // length and melhorTamanho the best length so far plus one. The best start goes
                    // to posicaoInicioMelhorNistagmo and the beat count to countBatimentos.
                    for (int i = 0; i < minList.Count - 1; i++)
                    {
                        if (i < maxList.Count)
                        {
                            if (Math.Abs(maxList[i] - minList[i + 1]) < Math.Abs(minList[i] - maxList[i]))
                            {
                                // On the last pair a continuing run must be closed here, since no
                                // later failing pair will close it; tamanhoSequencia is raised
                                // first. Trace with 6 valleys where only pairs 2, 3 and 4 qualify:
                                // the run reaches 2 at i = 3, then at i = 4 start = 4 - 2 = 2,
                                // tamanhoSequencia = 3, countBatimentos = 4, covering valleys 2 to
                                // 5.
                                if (i == minList.Count - 2)
                                {
                                    if (tamanhoSequencia >= melhorTamanho)
                                    {
                                        posicaoInicioMelhorNistagmo = i - tamanhoSequencia;

                                        tamanhoSequencia = tamanhoSequencia + 1;

                                        countBatimentos = tamanhoSequencia + 1;

                                        melhorTamanho = tamanhoSequencia + 1;
                                    }
                                }
                                else
                                    tamanhoSequencia = tamanhoSequencia + 1;
                            }
                            else
                            {
                                // A failing pair closes the current run; because the test is >=, a
                                // later run of equal length replaces an earlier one. At i = 0 a
                                // failing pair already records start 0 and countBatimentos 1,
                                // since 0 >= 0.
                                if (tamanhoSequencia >= melhorTamanho)
                                {
                                    posicaoInicioMelhorNistagmo = i - tamanhoSequencia;

                                    countBatimentos = tamanhoSequencia + 1;

                                    melhorTamanho = tamanhoSequencia + 1;
                                }

                                tamanhoSequencia = 0;
                            }
                        }
                    }

                    if (countBatimentos != 0)
                    {
                        // Frequency comes from the spacing of consecutive valleys inside the best
                        // run: start 2 with 4 beats uses the gaps 2-3, 3-4 and 4-5, and an average
                        // gap of 0.25 gives 4.
                        for (int i = posicaoInicioMelhorNistagmo; i < posicaoInicioMelhorNistagmo + countBatimentos - 1; i++)
                        {
                            if (minList.Count > i + 1)
                                intervalosBatimentos.Add(Math.Abs(times[minList[i + 1]] - times[minList[i]]));
                        }

                        if (intervalosBatimentos.Count > 0)
                        {
                            double tempAverageTime = intervalosBatimentos.Average();

                            // Guarded so identical timestamps do not lead to a division by zero;
                            // frequencia then stays 0.
                            if (tempAverageTime != 0)
                                frequencia = 1 / tempAverageTime;
                        }
                    }
                }
                else if (string.Equals(sentido, "Direita"))
                {
                    // Right side, where each beat is a peak followed by its valley.
                    List<int> minimosFiltrados = new List<int>();
                    List<int> maximosFiltrados = new List<int>();

                    for (int i = 0; i < maxList.Count; i++)
                    {
                        if (!maximosFiltrados.Contains(maxList[i]))
                        {
                            maximosFiltrados.Add(maxList[i]);

                            for (int j = 0; j < minList.Count; j++)
                            {
                                if (minList[j] > maximosFiltrados.Last())
                                {
                                    if (!minimosFiltrados.Contains(minList[i]))
                                    {
                                        minimosFiltrados.Add(minList[i]);
                                    }
                                    else
                                    {
                                        if (maximosFiltrados.Count > 0)
                                            maximosFiltrados.RemoveAt(maximosFiltrados.Count - 1);
                                    }

                                    break;
                                }
                            }
                        }
                    }

                    // As on the left side, the filtered lists also go back to the caller through
                    // the ref parameters.
                    minList = minimosFiltrados;
                    maxList = maximosFiltrados;

                    // Right-side run search: pair i qualifies when valley i lies closer in samples
                    // to peak i + 1 than to peak i, meaning the rise after the valley is shorter
                    // than the fall before it. Run bookkeeping matches the left side.
                    for (int i = 0; i < maxList.Count - 1; i++)
                    {
                        if (i < minList.Count)
                        {
                            if (Math.Abs(minList[i] - maxList[i + 1]) < Math.Abs(minList[i] - maxList[i]))
                            {
                                if (i == maxList.Count - 2)
                                {
                                    if (tamanhoSequencia >= melhorTamanho)
                                    {
                                        posicaoInicioMelhorNistagmo = i - tamanhoSequencia;

                                        tamanhoSequencia = tamanhoSequencia + 1;

                                        countBatimentos = tamanhoSequencia + 1;

                                        melhorTamanho = tamanhoSequencia + 1;
                                    }
                                }
                                else
                                    tamanhoSequencia = tamanhoSequencia + 1;
                            }
                            else
                            {
                                if (tamanhoSequencia >= melhorTamanho)
                                {
                                    posicaoInicioMelhorNistagmo = i - tamanhoSequencia;

                                    countBatimentos = tamanhoSequencia + 1;

                                    melhorTamanho = tamanhoSequencia + 1;
                                }

                                tamanhoSequencia = 0;
                            }
                        }
                    }

                    if (countBatimentos != 0)
                    {
                        // Frequency from the spacing of consecutive peaks in the best run, with
                        // the same zero guard.
                        for (int i = posicaoInicioMelhorNistagmo; i < posicaoInicioMelhorNistagmo + countBatimentos - 1; i++)
                        {
                            if (maxList.Count > i + 1)
                                intervalosBatimentos.Add(Math.Abs(times[maxList[i + 1]] - times[maxList[i]]));
                        }

                        if (intervalosBatimentos.Count > 0)
                        {
                            double tempAverageTime = intervalosBatimentos.Average();

                            if (tempAverageTime != 0)
                                frequencia = 1 / tempAverageTime;
                        }
                    }
                }

                // True only when a side was chosen; the ref outputs then hold the chosen lists,
                // start slot, beat count and frequency.
                if (string.Equals(sentido, "Esquerda") || string.Equals(sentido, "Direita"))
                {
                         return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                // On any exception the lists currently held by the ref parameters are emptied,
                // which are the replacement lists if the failure came after the side was chosen.
                minList.Clear();
                maxList.Clear();
                sentido = "NA";

                Console.WriteLine(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Método que faz o cálculo do VACL
        /// </summary>
        /// <param name="canal">resultados</param>
        /// <param name="times">tempos de cada resultados</param>
        /// <param name="minList">lista de mínimos</param>
        /// <param name="maxList">lista de máximos</param>
        /// <param name="media">valor da média do vacl</param>
        /// <param name="posicaoInicioMelhorNistagmo">posição inicial do nistagmo</param>
        /// <param name="countBatimentos">contagem de batimentos do vacl</param>
        /// <param name="indexMode">seleção dos batimentos pelo índice</param>
        /// <returns></returns>
        public static double CalculaVACLNistagmus(List<double> canal, List<double> times, List<int> minList, List<int> maxList,
            ref double media, int posicaoInicioMelhorNistagmo, int countBatimentos, bool indexMode)
        {
            try
            {
                List<double> velocidades = new List<double>();

                // Selects pairs by list slot, not by sample position: slots from
                // posicaoInicioMelhorNistagmo up to but excluding posicaoInicioMelhorNistagmo +
                // countBatimentos, so start 2 with 4 beats uses slots 2 to 5. Valley i is paired
                // with peak i, so maxList must have an entry for each chosen slot.
                for (int i = 0; i < minList.Count; i++)
                {
                    if (i >= posicaoInicioMelhorNistagmo && i < posicaoInicioMelhorNistagmo + countBatimentos)
                    {
                        double tempV1 = canal[minList[i]];
                        double tempV2 = canal[maxList[i]];
                        double amplitude = Math.Abs(tempV2 - tempV1);
                        double dureza = Math.Abs(times[maxList[i]] - times[minList[i]]);
                        // Velocity is amplitude over elapsed time: a 3-unit stroke over 0.5 gives
                        // 6.
                        double velocidade = amplitude / dureza;
                        velocidades.Add(velocidade);
                    }
                }

                // media receives the mean velocity and the peak velocity is returned; with no pair
                // in range media keeps the caller's value and 0 is returned.
                if (velocidades.Count > 0)
                {
                    media = velocidades.Average();
                    return velocidades.Max();
                }
                else
                    return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// Overload that selects pairs by sample position instead of slot: a pair counts when its
        /// valley index lies strictly between posicaoInicioMelhorNistagmo and
        /// posicaoFimMelhorNistagmo, so a window of 100 to 200 skips valleys exactly at 100 or 200.
        /// The peak partner is still the same slot of maxList, and media and the return value
        /// behave as in the other overload.
        /// </summary>
        public static double CalculaVACLNistagmus(List<double> canal, List<double> times, List<int> minList, List<int> maxList,
            ref double media, int posicaoInicioMelhorNistagmo, int posicaoFimMelhorNistagmo)
        {
            try
            {
                List<double> velocidades = new List<double>();

                for (int i = 0; i < minList.Count; i++)
                {
                    if (minList[i] > posicaoInicioMelhorNistagmo && minList[i] < posicaoFimMelhorNistagmo)
                    {
                        double tempV1 = canal[minList[i]];
                        double tempV2 = canal[maxList[i]];
                        double amplitude = Math.Abs(tempV2 - tempV1);
                        double dureza = Math.Abs(times[maxList[i]] - times[minList[i]]);
                        double velocidade = amplitude / dureza;
                        velocidades.Add(velocidade);
                    }
                }

                if (velocidades.Count > 0)
                {
                    media = velocidades.Average();
                    return velocidades.Max();
                }
                else
                    return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// Método que encrontra os picos e os valores de uma senoide
        /// </summary>
        /// <param name="canal">Resultado</param>
        /// <param name="indexInit">O valor do indice para o encontro dos picos</param>
        /// <param name="intervalo">de quanto em quanto o valor vai ser percorrido</param>
        /// <returns></returns>
        public static Picos EncontraPicosSenoide(List<double> canal, int indexInit, int intervalo)
        {
            try
            {
                // Same window tests as FindPeaksAndValleys on the decimated raw channel, but with
                // a fixed threshold, new result lists, indexInit as the offset, and no alternation
                // pruning.
                List<int> minList = new List<int>();

                List<int> maxList = new List<int>();

                List<double> tempDiscreto = new List<double>();

                tempDiscreto = GeraSinalDiscreto(canal, intervalo);

                // Starts at decimated index 2 and stops two before the end, so the first two and
                // last two decimated samples are never candidates.
                for (int i = 2; i < tempDiscreto.Count - 2; i++)
                {
                    List<double> valores = new List<double>();

                    valores.Add(tempDiscreto[i - 1]);
                    valores.Add(tempDiscreto[i]);
                    valores.Add(tempDiscreto[i + 1]);

                    double maxV = valores.Max();
                    double minV = valores.Min();
                    double medianaV = valores[1];

                    double somatorio = valores[0] + valores[1] + valores[2];
                    double contador = valores.Count;

                    double posSenoideP = (maxV - minV) / (somatorio - minV * contador);

                    double apenasPSP = (maxV - minV) / (maxV * contador - somatorio);

                    double posSenoideV = (medianaV - minV) / (somatorio - minV * contador);

                    double apenasPSV = (maxV - medianaV) / (maxV * contador - somatorio);

                    double HPFP = contador / ((maxV + 1) * contador - somatorio);

                    double HPFV = (contador) / (somatorio + (1 - minV) * contador);

                    if (posSenoideV == posSenoideP)
                    {
                        // Since HPFP is 3 / (3 + total drop), passing 0.99 needs a total drop from
                        // the maximum greater than 3 / 0.99 - 3, about 0.03, so almost any strict
                        // local maximum qualifies; HPFV at 844 works the same way for valleys.
                        if (HPFP > 0 && HPFP < 0.99)
                        {
                            List<double> tempMaxList2 = new List<double>();

                            for (int j = (i) * intervalo - intervalo; j < (i) * intervalo + intervalo; j++)
                            {
                                if (j < canal.Count)
                                    tempMaxList2.Add(canal[j]);
                                else
                                    break;
                            }

                            if (tempMaxList2.Count > 0)
                                maxList.Add(tempMaxList2.IndexOf(tempMaxList2.Max()) + ((i - 1) * intervalo) + indexInit);
                        }
                    }
                    else if (apenasPSV == apenasPSP)
                    {
                        if (HPFV > 0 && HPFV < 0.99)
                        {
                            List<double> tempMinList2 = new List<double>();

                            for (int j = (i) * intervalo - intervalo; j < (i) * intervalo + intervalo; j++)
                            {
                                if (j < canal.Count)
                                    tempMinList2.Add(canal[j]);
                                else
                                    break;
                            }

                            if (tempMinList2.Count > 0)
                                minList.Add(tempMinList2.IndexOf(tempMinList2.Min()) + ((i - 1) * intervalo) + indexInit);
                        }
                    }
                }

                // Duplicate removal as in FindPeaksAndValleys, keeping the first copy of each
                // index for valleys and then peaks.
                for (int i = 0; i < minList.Count; i++)
                {
                    for (int j = i + 1; j < minList.Count; j++)
                    {
                        if (minList[i] == minList[j])
                        {
                            minList.RemoveAt(j);
                            j--;
                        }
                    }
                }

                for (int i = 0; i < maxList.Count; i++)
                {
                    for (int j = i + 1; j < maxList.Count; j++)
                    {
                        if (maxList[i] == maxList[j])
                        {
                            maxList.RemoveAt(j);
                            j--;
                        }
                    }
                }

                // Both lists are handed to a new Picos through SetPicos.
                Picos tempPicos = new Picos();

                tempPicos.SetPicos(minList, maxList);

                return tempPicos;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                // On failure an empty Picos from the parameterless constructor is returned, so
                // callers get an object rather than null.
                return new Picos();
            }
        }

   /// <summary>
   /// Método que inverte a ordem da lista
   /// </summary>
   /// <param name="listToTransform">Lista que será transformada</param>
   /// <returns>Lista em ordem decrescente</returns>
        private static List<int> SortDescrescente(List<int> listToTransform)
        {
            // Reverses the order rather than sorting, so the result is descending only when the
            // input is ascending; posRuimStat is filled with rising half-cycle indices, so
            // reversing it gives descending order.
            List<int> tempList = new List<int>();

            for (int i = listToTransform.Count - 1; i >= 0; i--)
            {
                tempList.Add(listToTransform[i]);
            }

            return tempList;
        }

        /// <summary>
        /// Método de processamento para o deficit vestibular
        /// </summary>
        /// <param name="canal">lista de resultados</param>
        /// <param name="picosCanal1">lista de picos e vales do canal 1</param>
        /// <param name="canalReferencia">lista de resultados de referência</param>
        /// <param name="picosRef">lista de picos e vales do canal de referência</param>
        /// <param name="amplitudeEsq">amplitude do lado esquerdo</param>
        /// <param name="amplitudeDir">amplitude do lado direito</param>
        /// <param name="amplitudeEsqRef">amplitude do lado esquerdo de referência</param>
        /// <param name="amplitudeDirRef">amplitude do lado direito de referencia</param>
        /// <param name="intervalo">intervalo entre cada resultado para processar</param>
        public static void CalculoComparacaoSenoides(List<double> canal, ref Picos picosCanal1, List<double> canalReferencia,
            ref Picos picosRef, ref double amplitudeEsq, ref double amplitudeDir, ref double amplitudeEsqRef, ref double amplitudeDirRef
            , int intervalo)
        {
            try
            {
                List<int> minManual = new List<int>();

                List<int> maxManual = new List<int>();

                // Snaps each reference valley to the channel-1 valley nearest by index distance;
                // the comparison is strict, so on a tie the earlier candidate is kept. A reference
                // valley 120 with channel valleys 90, 118 and 150 picks 118. If every distance is
                // 9999 or more, position 0 is used.
                for (int i = 0; i < picosRef.GetMin().Count; i++)
                {
                    int minValue = 9999;

                    int minPos = 0;

                    for (int j = 0; j < picosCanal1.GetMin().Count; j++)
                    {
                        if (Math.Abs(picosCanal1.GetMin()[j] - picosRef.GetMin()[i]) < minValue)
                        {
                            minValue = Math.Abs(picosCanal1.GetMin()[j] - picosRef.GetMin()[i]);
                            minPos = picosCanal1.GetMin()[j];
                        }
                    }
                    // One entry per reference valley, so the new list has the reference's length
                    // and can repeat a channel valley that is nearest to two reference valleys.
                    if (picosCanal1.GetMin().Count > 0)
                        minManual.Add(minPos);
                }

                // Same snapping for the peaks.
                for (int i = 0; i < picosRef.GetMax().Count; i++)
                {
                    int minValue = 9999;

                    int minPos = 0;

                    for (int j = 0; j < picosCanal1.GetMax().Count; j++)
                    {
                        if (Math.Abs(picosCanal1.GetMax()[j] - picosRef.GetMax()[i]) < minValue)
                        {
                            minValue = Math.Abs(picosCanal1.GetMax()[j] - picosRef.GetMax()[i]);
                            minPos = picosCanal1.GetMax()[j];
                        }
                    }

                    if (picosCanal1.GetMax().Count > 0)
                        maxManual.Add(minPos);
                }

                // The snapped lists replace channel 1's extrema in the caller's Picos, so slot i
                // of channel 1 now corresponds to slot i of the reference.
                picosCanal1.SetPicos(minManual, maxManual);

                List<double> canal1P = new List<double>();

                List<double> canalRefP = new List<double>();

                List<double> pesosStat = new List<double>();

                List<int> posRuimStat = new List<int>();

                List<int> posOficial = new List<int>();

                List<int> posRefOficial = new List<int>();


                // When picosCanal1 reports a false status, posOficial and posRefOficial stay empty
                // and no ratios are formed, so nothing is flagged below.
                if (picosCanal1.GetStatus())
                {
                    // Interleaves extrema in time order starting with whichever kind comes first
                    // in channel 1: valleys 10 and 50 with peaks 30 and 70 give 10, 30, 50, 70.
                    // The reference is interleaved with the same slot pattern, so entry k on each
                    // side describes matching points.
                    if (picosCanal1.GetMin()[0] < picosCanal1.GetMax()[0])
                    {
                        for (int i = 0; i < picosCanal1.GetMin().Count; i++)
                        {
                            posOficial.Add(picosCanal1.GetMin()[i]);

                            if (i < picosCanal1.GetMax().Count)
                                posOficial.Add(picosCanal1.GetMax()[i]);

                            // After snapping, channel 1 has as many valleys as the reference, so
                            // reading the reference at the same slot stays in range.
                            posRefOficial.Add(picosRef.GetMin()[i]);

                            if (i < picosRef.GetMax().Count)
                                posRefOficial.Add(picosRef.GetMax()[i]);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < picosCanal1.GetMax().Count; i++)
                        {
                            posOficial.Add(picosCanal1.GetMax()[i]);

                            if (i < picosCanal1.GetMin().Count)
                                posOficial.Add(picosCanal1.GetMin()[i]);

                            posRefOficial.Add(picosRef.GetMax()[i]);

                            if (i < picosRef.GetMin().Count)
                                posRefOficial.Add(picosRef.GetMin()[i]);
                        }
                    }
                }

                // Half-cycle size for channel 1: the absolute change between consecutive
                // interleaved extrema, read from canal.
                for (int i = 1; i < posOficial.Count; i++)
                {
                    canal1P.Add(Math.Abs(canal[posOficial[i]] - canal[posOficial[i - 1]]));
                }

                for (int i = 1; i < posRefOficial.Count; i++)
                {
                    // The size of each reference half-cycle, read from canalReferencia.
                    canalRefP.Add(Math.Abs(canalReferencia[posRefOficial[i]] - canalReferencia[posRefOficial[i - 1]]));
                }

                // pesosStat holds the channel-to-reference ratio per half-cycle, or 0 when the
                // reference did not move; a channel change of 4 against a reference change of 8
                // gives 0.5.
                for (int i = 0; i < canalRefP.Count; i++)
                {
                    if (i < canal1P.Count)
                    {
                        if (canalRefP[i] != 0)
                            pesosStat.Add(canal1P[i] / canalRefP[i]);
                        else
                            pesosStat.Add(0);
                    }
                }

                // A ratio is flagged when it departs from the median ratio by more than 25 percent
                // of that median: with median 0.5 the band is 0.375 to 0.625, so 0.7 is flagged.
                double alfaEstat = 25;

                double limiarEstat = alfaEstat / 100;

                double mediaStat = 0;

                if (pesosStat.Count > 0)
                    mediaStat = Statistics.Median(pesosStat);
                else
                    mediaStat = 0;

                for (int i = 0; i < pesosStat.Count; i++)
                {
                    // The stored index k names half-cycle k, which runs between interleaved
                    // extrema k and k + 1.
                    if ((Math.Abs(pesosStat[i] - mediaStat)) > (limiarEstat * mediaStat))
                    {
                        posRuimStat.Add(i);
                    }
                }

                // Median channel value at the valleys, and below at the peaks; later used to
                // decide which end of a flagged half-cycle lies further from its usual level.
                List<double> tempAmplitudeEsq = new List<double>();

                for (int i = 0; i < picosCanal1.GetMin().Count; i++)
                {
                    if (canal.Count > picosCanal1.GetMin()[i])
                        tempAmplitudeEsq.Add(canal[picosCanal1.GetMin()[i]]);
                }

                double mediaEsq = Statistics.Median(tempAmplitudeEsq);

                tempAmplitudeEsq = new List<double>();

                for (int i = 0; i < picosCanal1.GetMax().Count; i++)
                {
                    if (canal.Count > picosCanal1.GetMax()[i])
                        tempAmplitudeEsq.Add(canal[picosCanal1.GetMax()[i]]);
                }

                double mediaDir = Statistics.Median(tempAmplitudeEsq);

                // Descending order means removals at higher slots happen first and do not shift
                // the slots of flagged half-cycles still to be handled.
                if (posRuimStat.Count > 0)
                    posRuimStat = SortDescrescente(posRuimStat);

                // Decisions below read slots and values through picoCanal1Temp, while removals are
                // applied to picosCanal1 and picosRef.
                Model.HitClass.Picos picoCanal1Temp = new Model.HitClass.Picos();

                picoCanal1Temp.SetPicoMin(picosCanal1.GetMin());
                picoCanal1Temp.SetPicoMax(picosCanal1.GetMax());

                // tempList1 and tempList2 record valley and peak slots already removed, so a slot
                // shared by two flagged half-cycles is removed only once.
                List<int> tempList1 = new List<int>();
                List<int> tempList2 = new List<int>();

                for (int i = 0; i < posRuimStat.Count; i++)
                {
                    if (picoCanal1Temp.GetStatus())
                    {
                        if (picoCanal1Temp.GetMin()[0] < picoCanal1Temp.GetMax()[0])
                        {
                            // When the channel starts with a valley, even k = 2m joins valley m
                            // and peak m, and odd k = 2m + 1 joins peak m and valley m + 1; k = 5
                            // joins peak 2 and valley 3. The count checks keep both slots in
                            // range.
                            if (posRuimStat[i] % 2 == 0)
                            {
                                if (picoCanal1Temp.GetMin().Count > posRuimStat[i] / 2 && picoCanal1Temp.GetMax().Count > posRuimStat[i] / 2)
                                {
                                    // If both neighbouring half-cycles are flagged too, both the
                                    // valley and the peak at these slots are removed from channel
                                    // 1 and from the reference together, keeping the two sides
                                    // aligned slot for slot.
                                    if (posRuimStat.Contains(posRuimStat[i] + 1) && posRuimStat.Contains(posRuimStat[i] - 1))
                                    {
                                        if (!tempList1.Contains(posRuimStat[i] / 2))
                                        {
                                            picosCanal1.GetMin().RemoveAt(posRuimStat[i] / 2);
                                            picosRef.GetMin().RemoveAt(posRuimStat[i] / 2);
                                            tempList1.Add(posRuimStat[i] / 2);
                                        }
                                        if (!tempList2.Contains(posRuimStat[i] / 2))
                                        {
                                            picosCanal1.GetMax().RemoveAt(posRuimStat[i] / 2);
                                            picosRef.GetMax().RemoveAt(posRuimStat[i] / 2);
                                            tempList2.Add(posRuimStat[i] / 2);
                                        }
                                    }
                                    else
                                    {
                                        // Otherwise only one end goes: whichever lies further from
                                        // its median, valley against mediaEsq and peak against
                                        // mediaDir. With exactly equal distances neither end is
                                        // removed.
                                        if (Math.Abs(canal[picoCanal1Temp.GetMin()[posRuimStat[i] / 2]] - mediaEsq) > Math.Abs(canal[picoCanal1Temp.GetMax()[posRuimStat[i] / 2]] - mediaDir))
                                        {
                                            if (!tempList1.Contains(posRuimStat[i] / 2))
                                            {
                                                picosCanal1.GetMin().RemoveAt(posRuimStat[i] / 2);
                                                picosRef.GetMin().RemoveAt(posRuimStat[i] / 2);
                                                tempList1.Add(posRuimStat[i] / 2);
                                            }
                                        }
                                        if (Math.Abs(canal[picoCanal1Temp.GetMin()[posRuimStat[i] / 2]] - mediaEsq) < Math.Abs(canal[picoCanal1Temp.GetMax()[posRuimStat[i] / 2]] - mediaDir))
                                        {
                                            if (!tempList2.Contains(posRuimStat[i] / 2))
                                            {
                                                picosCanal1.GetMax().RemoveAt(posRuimStat[i] / 2);
                                                picosRef.GetMax().RemoveAt(posRuimStat[i] / 2);
                                                tempList2.Add(posRuimStat[i] / 2);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Odd half-cycle: valley slot k / 2 + 1 and peak slot k / 2, with
                                // the same removal rules.
                                if (picoCanal1Temp.GetMin().Count > posRuimStat[i] / 2 + 1 && picoCanal1Temp.GetMax().Count > posRuimStat[i] / 2)
                                {
                                    if (posRuimStat.Contains(posRuimStat[i] + 1) && posRuimStat.Contains(posRuimStat[i] - 1))
                                    {
                                        if (!tempList1.Contains(posRuimStat[i] / 2 + 1))
                                        {
                                            picosCanal1.GetMin().RemoveAt(posRuimStat[i] / 2 + 1);
                                            picosRef.GetMin().RemoveAt(posRuimStat[i] / 2 + 1);
                                            tempList1.Add(posRuimStat[i] / 2 + 1);
                                        }
                                        if (!tempList2.Contains(posRuimStat[i] / 2))
                                        {
                                            picosCanal1.GetMax().RemoveAt(posRuimStat[i] / 2);
                                            picosRef.GetMax().RemoveAt(posRuimStat[i] / 2);
                                            tempList2.Add(posRuimStat[i] / 2);
                                        }
                                    }
                                    else
                                    {
                                        if (Math.Abs(canal[picoCanal1Temp.GetMin()[posRuimStat[i] / 2 + 1]] - mediaEsq) > Math.Abs(canal[picoCanal1Temp.GetMax()[posRuimStat[i] / 2]] - mediaDir))
                                        {
                                            if (!tempList1.Contains(posRuimStat[i] / 2 + 1))
                                            {
                                                picosCanal1.GetMin().RemoveAt(posRuimStat[i] / 2 + 1);
                                                picosRef.GetMin().RemoveAt(posRuimStat[i] / 2 + 1);
                                                tempList1.Add(posRuimStat[i] / 2 + 1);
                                            }
                                        }
                                        if (Math.Abs(canal[picoCanal1Temp.GetMin()[posRuimStat[i] / 2 + 1]] - mediaEsq) < Math.Abs(canal[picoCanal1Temp.GetMax()[posRuimStat[i] / 2]] - mediaDir))
                                        {
                                            if (!tempList2.Contains(posRuimStat[i] / 2))
                                            {
                                                picosCanal1.GetMax().RemoveAt(posRuimStat[i] / 2);
                                                picosRef.GetMax().RemoveAt(posRuimStat[i] / 2);
                                                tempList2.Add(posRuimStat[i] / 2);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // When the channel starts with a peak, even k = 2m joins peak m and
                            // valley m, and odd k = 2m + 1 joins valley m and peak m + 1; the
                            // removal rules are the same.
                            if (posRuimStat[i] % 2 == 0)
                            {
                                if (picoCanal1Temp.GetMin().Count > posRuimStat[i] / 2 && picoCanal1Temp.GetMax().Count > posRuimStat[i] / 2)
                                {
                                    if (posRuimStat.Contains(posRuimStat[i] + 1) && posRuimStat.Contains(posRuimStat[i] - 1))
                                    {
                                        if (!tempList1.Contains(posRuimStat[i] / 2))
                                        {
                                            picosCanal1.GetMin().RemoveAt(posRuimStat[i] / 2);
                                            picosRef.GetMin().RemoveAt(posRuimStat[i] / 2);
                                            tempList1.Add(posRuimStat[i] / 2);
                                        }
                                        if (!tempList2.Contains(posRuimStat[i] / 2))
                                        {
                                            picosCanal1.GetMax().RemoveAt(posRuimStat[i] / 2);
                                            picosRef.GetMax().RemoveAt(posRuimStat[i] / 2);
                                            tempList2.Add(posRuimStat[i] / 2);
                                        }
                                    }
                                    else
                                    {
                                        if (Math.Abs(canal[picoCanal1Temp.GetMin()[posRuimStat[i] / 2]] - mediaEsq) > Math.Abs(canal[picoCanal1Temp.GetMax()[posRuimStat[i] / 2]] - mediaDir))
                                        {
                                            if (!tempList1.Contains(posRuimStat[i] / 2))
                                            {
                                                picosCanal1.GetMin().RemoveAt(posRuimStat[i] / 2);
                                                picosRef.GetMin().RemoveAt(posRuimStat[i] / 2);
                                                tempList1.Add(posRuimStat[i] / 2);
                                            }
                                        }
                                        if (Math.Abs(canal[picoCanal1Temp.GetMin()[posRuimStat[i] / 2]] - mediaEsq) < Math.Abs(canal[picoCanal1Temp.GetMax()[posRuimStat[i] / 2]] - mediaDir))
                                        {
                                            if (!tempList2.Contains(posRuimStat[i] / 2))
                                            {
                                                picosCanal1.GetMax().RemoveAt(posRuimStat[i] / 2);
                                                picosRef.GetMax().RemoveAt(posRuimStat[i] / 2);
                                                tempList2.Add(posRuimStat[i] / 2);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Odd half-cycle in the peak-first layout: valley slot k / 2 and
                                // peak slot k / 2 + 1.
                                if (picoCanal1Temp.GetMin().Count > posRuimStat[i] / 2 && picoCanal1Temp.GetMax().Count > posRuimStat[i] / 2 + 1)
                                {
                                    if (posRuimStat.Contains(posRuimStat[i] + 1) && posRuimStat.Contains(posRuimStat[i] - 1))
                                    {
                                        if (!tempList1.Contains(posRuimStat[i] / 2))
                                        {
                                            picosCanal1.GetMin().RemoveAt(posRuimStat[i] / 2);
                                            picosRef.GetMin().RemoveAt(posRuimStat[i] / 2);
                                            tempList1.Add(posRuimStat[i] / 2);
                                        }
                                        if (!tempList2.Contains(posRuimStat[i] / 2 + 1))
                                        {
                                            picosCanal1.GetMax().RemoveAt(posRuimStat[i] / 2 + 1);
                                            picosRef.GetMax().RemoveAt(posRuimStat[i] / 2 + 1);
                                            tempList2.Add(posRuimStat[i] / 2 + 1);
                                        }
                                    }
                                    else
                                    {
                                        if (Math.Abs(canal[picoCanal1Temp.GetMin()[posRuimStat[i] / 2]] - mediaEsq) > Math.Abs(canal[picoCanal1Temp.GetMax()[posRuimStat[i] / 2 + 1]] - mediaDir))
                                        {
                                            if (!tempList1.Contains(posRuimStat[i] / 2))
                                            {
                                                picosCanal1.GetMin().RemoveAt(posRuimStat[i] / 2);
                                                picosRef.GetMin().RemoveAt(posRuimStat[i] / 2);
                                                tempList1.Add(posRuimStat[i] / 2);
                                            }
                                        }
                                        if (Math.Abs(canal[picoCanal1Temp.GetMin()[posRuimStat[i] / 2]] - mediaEsq) < Math.Abs(canal[picoCanal1Temp.GetMax()[posRuimStat[i] / 2 + 1]] - mediaDir))
                                        {
                                            if (!tempList2.Contains(posRuimStat[i] / 2 + 1))
                                            {
                                                picosCanal1.GetMax().RemoveAt(posRuimStat[i] / 2 + 1);
                                                picosRef.GetMax().RemoveAt(posRuimStat[i] / 2 + 1);
                                                tempList2.Add(posRuimStat[i] / 2 + 1);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // After pruning, each side's remaining extrema are merged and sorted by position,
                // giving time-ordered sequences for grouping.
                List<int> posCanal = new List<int>();

                List<int> posCanalRef = new List<int>();

                for (int i = 0; i < picosCanal1.GetMin().Count; i++)
                    posCanal.Add(picosCanal1.GetMin()[i]);

                for (int i = 0; i < picosCanal1.GetMax().Count; i++)
                    posCanal.Add(picosCanal1.GetMax()[i]);

                for (int i = 0; i < picosRef.GetMin().Count; i++)
                    posCanalRef.Add(picosRef.GetMin()[i]);

                for (int i = 0; i < picosRef.GetMax().Count; i++)
                    posCanalRef.Add(picosRef.GetMax()[i]);

                posCanal.Sort();

                posCanalRef.Sort();

                List<List<int>> groupListCanal = new List<List<int>>();

                List<List<int>> groupListCanalRef = new List<List<int>>();

                List<List<int>> groupList = new List<List<int>>();

                List<int> tempGroup = new List<int>();

                // Groups consecutive reference extrema lying less than 6 * intervalo samples
                // apart, storing slot numbers into posCanalRef. A wider gap closes the group, and
                // a group still open at the last element is saved there. With intervalo 10,
                // positions 0, 40, 90 and 200 give one group of slots 0, 1 and 2 and leave 200
                // alone.
                for (int i = 1; i < posCanalRef.Count; i++)
                {
                    if (posCanalRef[i] - posCanalRef[i - 1] < 2 * intervalo * 3)
                    {
                        if (!tempGroup.Contains(i - 1))
                            tempGroup.Add(i - 1);

                        if (!tempGroup.Contains(i))
                            tempGroup.Add(i);

                        if (i >= posCanalRef.Count - 1)
                            groupList.Add(tempGroup);
                    }
                    else
                    {
                        if (tempGroup.Count > 0)
                            groupList.Add(tempGroup);
                        tempGroup = new List<int>();
                    }
                }

                // The same slot numbers index channel 1's sorted positions, so both sides need the
                // same number of extrema; a slot past the end of posCanal throws and the catch
                // zeroes the amplitudes.
                for (int i = 0; i < groupList.Count; i++)
                {
                    List<int> tempPos = new List<int>();

                    List<int> tempPosRef = new List<int>();

                    for (int j = 0; j < groupList[i].Count; j++)
                    {
                        tempPos.Add(posCanal[groupList[i][j]]);

                        tempPosRef.Add(posCanalRef[groupList[i][j]]);

                    }

                    groupListCanal.Add(tempPos);

                    groupListCanalRef.Add(tempPosRef);
                }

                List<double> tempAmplitude1 = new List<double>();
                List<double> tempAmplitude2 = new List<double>();
                List<double> tempAmplitudeRef2 = new List<double>();
                List<double> tempAmplitudeRef1 = new List<double>();
                List<double> ganhosAmplitude = new List<double>();
                List<string> sentido2 =new List<string>();

                // Within each group, a step up adds its size to tempAmplitudeRef2 and a step down
                // or flat step to tempAmplitudeRef1. Steps from 1.0 to 4.0 and then to 0.5 add 3
                // to the rising list and 3.5 to the falling list.
                for (int i = 0; i < groupListCanalRef.Count; i++)
                {
                    for (int j = 1; j < groupListCanalRef[i].Count; j++)
                    {
                        if (canalReferencia[groupListCanalRef[i][j]] > canalReferencia[groupListCanalRef[i][j - 1]])
                            tempAmplitudeRef2.Add(Math.Abs(canalReferencia[groupListCanalRef[i][j]] - canalReferencia[groupListCanalRef[i][j - 1]]));
                        else
                            tempAmplitudeRef1.Add(Math.Abs(canalReferencia[groupListCanalRef[i][j]] - canalReferencia[groupListCanalRef[i][j - 1]]));
                    }
                }

                // Same rising and falling split for channel 1 over the mirrored groups.
                for (int i = 0; i < groupListCanal.Count; i++)
                {
                    for (int j = 1; j < groupListCanal[i].Count; j++)
                    {
                        if (canal[groupListCanal[i][j]] > canal[groupListCanal[i][j - 1]])
                            tempAmplitude2.Add(Math.Abs(canal[groupListCanal[i][j]] - canal[groupListCanal[i][j - 1]]));
                        else
                            tempAmplitude1.Add(Math.Abs(canal[groupListCanal[i][j]] - canal[groupListCanal[i][j - 1]]));
                    
                        if (Math.Abs(canal[groupListCanal[i][j]]) > Math.Abs(canal[groupListCanal[i][j - 1]]))
                            sentido2.Add("direita");
                        else
                            sentido2.Add("esquerda");
                    }
                }

                // Each output is written only when its list has entries, so an empty side keeps
                // the value the caller passed in.
                if (tempAmplitude1.Count > 0)
                    amplitudeEsq = tempAmplitude1.Average();

                if (tempAmplitude2.Count > 0)
                    amplitudeDir = tempAmplitude2.Average();

                if (tempAmplitudeRef1.Count > 0)
                    amplitudeEsqRef = tempAmplitudeRef1.Average();

                if (tempAmplitudeRef2.Count > 0)
                    amplitudeDirRef = tempAmplitudeRef2.Average();
            }
            catch (Exception ex)
            {
                // On failure all four amplitudes are zeroed, but the Picos objects keep any
                // removals made before the exception.
                amplitudeEsq = 0;
                amplitudeDir = 0;
                amplitudeEsqRef = 0;
                amplitudeDirRef = 0;
                Console.WriteLine(ex.ToString());
            }
        }

    /// <summary>
    /// Método que processa a diferença dos canais procurados pela comparação com senoides
    /// </summary>
    /// <param name="canal">resultados</param>
    /// <param name="picosCanal1">lista de picos e vales do canal 1</param>
    /// <param name="canalReferencia">resultado de referencia</param>
    /// <param name="picosRef">lista de picos e vales do canal de referência</param>
    /// <param name="amplitudeEsq">amplitude do lado esquerdo</param>
    /// <param name="amplitudeDir">amplitude do lado direito</param>
    /// <param name="amplitudeEsqRef">amplitude do lado esquerdo de referência</param>
    /// <param name="amplitudeDirRef">amplitude do lado direito de referencia</param>
    /// <param name="intervalo">intervalo entre cada resultado para processar</param>
        public static void CalculoComparacaoSenoidesManual(List<double> canal, ref Picos picosCanal1, List<double> canalReferencia,
            ref Picos picosRef, ref double amplitudeEsq, ref double amplitudeDir, ref double amplitudeEsqRef, ref double amplitudeDirRef
, int intervalo)
        {
            try
            {
                List<int> minManual = new List<int>();

                List<int> maxManual = new List<int>();

                // Snaps in the opposite direction from CalculoComparacaoSenoides: each channel-1
                // valley picks its nearest reference valley. A reference valley already chosen is
                // not added twice, so the result can be shorter than channel 1's list; channel
                // valleys 100 and 104 both nearest to reference 102 give the single entry 102.
                for (int i = 0; i < picosCanal1.GetMin().Count; i++)
                {
                    int minValue = 9999;

                    int minPos = 0;

                    for (int j = 0; j < picosRef.GetMin().Count; j++)
                    {
                        if (Math.Abs(picosRef.GetMin()[j] - picosCanal1.GetMin()[i]) < minValue)
                        {
                            minValue = Math.Abs(picosRef.GetMin()[j] - picosCanal1.GetMin()[i]);
                            minPos = picosRef.GetMin()[j];
                        }
                    }
                    if (picosRef.GetMin().Count > 0)
                        if (!minManual.Contains(minPos))
                            minManual.Add(minPos);
                }

                // Same snapping for the peaks, again without repeats.
                for (int i = 0; i < picosCanal1.GetMax().Count; i++)
                {
                    int minValue = 9999;

                    int minPos = 0;

                    for (int j = 0; j < picosRef.GetMax().Count; j++)
                    {
                        if (Math.Abs(picosRef.GetMax()[j] - picosCanal1.GetMax()[i]) < minValue)
                        {
                            minValue = Math.Abs(picosRef.GetMax()[j] - picosCanal1.GetMax()[i]);
                            minPos = picosRef.GetMax()[j];
                        }
                    }

                    if (picosRef.GetMax().Count > 0)
                        if (!maxManual.Contains(minPos))
                            maxManual.Add(minPos);
                }

                // Here it is the reference Picos that is replaced, while channel 1 keeps its own
                // extrema.
                picosRef.SetPicos(minManual, maxManual);

                List<double> canal1P = new List<double>();

                List<double> canalRefP = new List<double>();

                List<int> posOficial = new List<int>();

                List<int> posRefOficial = new List<int>();

                // No interleaving or ratio-based pruning in this version: both sides' extrema are
                // merged and sorted by position directly.
                for (int i = 0; i < picosCanal1.GetMin().Count; i++)
                    posOficial.Add(picosCanal1.GetMin()[i]);

                for (int i = 0; i < picosCanal1.GetMax().Count; i++)
                    posOficial.Add(picosCanal1.GetMax()[i]);

                for (int i = 0; i < picosRef.GetMin().Count; i++)
                    posRefOficial.Add(picosRef.GetMin()[i]);

                for (int i = 0; i < picosRef.GetMax().Count; i++)
                    posRefOficial.Add(picosRef.GetMax()[i]);

                posOficial.Sort();
                posRefOficial.Sort();

                List<List<int>> groupList = new List<List<int>>();

                List<List<int>> groupListRef = new List<List<int>>();

                List<List<int>> tempGroupList = new List<List<int>>();

                List<int> tempGroup = new List<int>();

                for (int i = 1; i < posRefOficial.Count; i++)
                {
                    // The grouping threshold is 4.5 * intervalo samples, tighter than the
                    // automatic version's 6 * intervalo; with intervalo 10, a gap of 45 samples or
                    // more starts a new group.
                    if (posRefOficial[i] - posRefOficial[i - 1] < 1.5 * intervalo * 3)
                    {
                        if (!tempGroup.Contains(i - 1))
                            tempGroup.Add(i - 1);

                        if (!tempGroup.Contains(i))
                            tempGroup.Add(i);

                        if (i >= posRefOficial.Count - 1)
                            tempGroupList.Add(tempGroup);
                    }
                    else
                    {
                        if (tempGroup.Count > 0)
                            tempGroupList.Add(tempGroup);
                        tempGroup = new List<int>();
                    }
                }

                // Reference slot numbers also index channel 1's sorted list, so both sides need
                // matching counts; a mismatch can raise an index error, and the catch then zeroes
                // the outputs.
                for (int i = 0; i < tempGroupList.Count; i++)
                {
                    List<int> tempPos = new List<int>();

                    List<int> tempPosRef = new List<int>();

                    for (int j = 0; j < tempGroupList[i].Count; j++)
                    {
                        tempPos.Add(posOficial[tempGroupList[i][j]]);

                        tempPosRef.Add(posRefOficial[tempGroupList[i][j]]);

                    }

                    groupList.Add(tempPos);

                    groupListRef.Add(tempPosRef);
                }

                List<double> tempAmplitude1 = new List<double>();
                List<double> tempAmplitude2 = new List<double>();
                List<double> tempAmplitudeRef2 = new List<double>();
                List<double> tempAmplitudeRef1 = new List<double>();
                List<double> ganhosAmplitude = new List<double>();

                // Rising and falling step sizes are split per group as in
                // CalculoComparacaoSenoides.
                for (int i = 0; i < groupListRef.Count; i++)
                {
                    for (int j = 1; j < groupListRef[i].Count; j++)
                    {
                        if (canalReferencia[groupListRef[i][j]] > canalReferencia[groupListRef[i][j - 1]])
                            tempAmplitudeRef2.Add(Math.Abs(canalReferencia[groupListRef[i][j]] - canalReferencia[groupListRef[i][j - 1]]));
                        else
                            tempAmplitudeRef1.Add(Math.Abs(canalReferencia[groupListRef[i][j]] - canalReferencia[groupListRef[i][j - 1]]));
                    }
                }

                for (int i = 0; i < groupList.Count; i++)
                {
                    for (int j = 1; j < groupList[i].Count; j++)
                    {
                        if (canal[groupList[i][j]] > canal[groupList[i][j - 1]])
                            tempAmplitude2.Add(Math.Abs(canal[groupList[i][j]] - canal[groupList[i][j - 1]]));
                        else
                            tempAmplitude1.Add(Math.Abs(canal[groupList[i][j]] - canal[groupList[i][j - 1]]));
                    }
                }

                // Each output is set only if its side produced steps.
                if (tempAmplitude1.Count > 0)
                    amplitudeEsq = tempAmplitude1.Average();

                if (tempAmplitude2.Count > 0)
                    amplitudeDir = tempAmplitude2.Average();

                if (tempAmplitudeRef1.Count > 0)
                    amplitudeEsqRef = tempAmplitudeRef1.Average();

                if (tempAmplitudeRef2.Count > 0)
                    amplitudeDirRef = tempAmplitudeRef2.Average();
            }
            catch (Exception ex)
            {
                // Failure zeroes all four amplitudes, while the reference Picos keeps its snapped
                // extrema.
                amplitudeEsq = 0;
                amplitudeDir = 0;
                amplitudeEsqRef = 0;
                amplitudeDirRef = 0;
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Método de cálculo do ganho
        /// </summary>
        /// <param name="valor1">Valor maior</param>
        /// <param name="valor2">Valor menor</param>
        /// <returns>Valor do ganho</returns>
        public static double CalculaGanho(double valor1, double valor2)
        {
            try
            {
                // Division of doubles does not throw, so a valor2 of 0 yields infinity or NaN
                // rather than 0; 6 over 4 gives 1.5.
                return valor1 / valor2;
            }
            catch
            {
                return 0;
            }
        }

    /// <summary>
    /// Método que calcula a latência entre dois valores de picos e vales diferentes
    /// </summary>
    /// <param name="posicoes1">Lista de posições do valor 1</param>
    /// <param name="posicoes2">Lista de posições do valor 2</param>
    /// <param name="times">Lista de resultados com o tempo de cada resultado</param>
    /// <returns></returns>
    public static double CalculaLatencia(List<int> posicoes1, List<int> posicoes2, List<double> times)
        {
            List<double> tempValues = new List<double>();

            // Pairs positions slot by slot up to the shorter list and averages the absolute time
            // gaps: positions 10 and 30 against 20 and 50, with times equal to index / 100, give
            // gaps 0.1 and 0.2 and a result of 0.15. Either list empty returns 0; this method has
            // no catch, so a position beyond times throws to the caller.
            for (int i = 0; i < posicoes1.Count; i++)
            {
                if (i < posicoes2.Count)
                {
                    tempValues.Add(Math.Abs(times[posicoes2[i]] - times[posicoes1[i]]));
                }
            }

            if (tempValues.Count > 0)
                return tempValues.Average();
            else
                return 0;
        }

        /// <summary>
        /// Busca picos e vales em onda quadrada
        /// </summary>
        /// <param name="canal">Lista de resultados</param>
        /// <param name="minList">Lista de vales</param>
        /// <param name="maxList">Lista de picos</param>
        /// <param name="intervalo">Intervalo de análise</param>
        /// <param name="delay">Delay de análise de tempo</param>
        public static void FindMaxsMinsOndaQuadrada(List<double> canal, ref List<int> minList, ref List<int> maxList, int intervalo, int delay)
        {
            try
            {
                // Works on first differences of the lifted, decimated signal, where a step larger
                // than 1.5 between decimated samples marks an edge of the square wave; results are
                // appended to the caller's lists.
                List<double> temp = new List<double>();

                for (int i = 0; i < canal.Count; i++)
                {
                    temp.Add(canal[i] + 100);
                }

                List<double> tempDiscreto = new List<double>();

                tempDiscreto = GeraSinalDiscreto(temp, intervalo);

                //inicialize two point
                double point = 0;

                double point2 = 0;

                // Starts at decimated index delay, so the first delay decimated samples are never
                // tested; point2 carries the previous difference and is 0 before the first one.
                for (int i = delay; i < tempDiscreto.Count - 1; i++)
                {
                    //First Order Difference
                    point = (tempDiscreto[i + 1] - tempDiscreto[i]);

                    // A new fall (difference below -1.5 after one between -1.5 and 0) ends a high
                    // plateau. Original samples from (i - 1) * intervalo are scanned, and the peak
                    // is the first sample before a drop larger than 0.2, or the last scanned index
                    // when none drops. With intervalo 5 and i 10 the scan covers 45 to 53, and a
                    // drop from 47 to 48 gives 47.
                    if (point < -1.5 && point2 > -1.5 && point2 <= 0)
                    {
                        int tempMax = 0;

                        for (int j = (i - 1) * intervalo; j < (i + 1) * intervalo - 1; j++)
                        {
                            if (canal[j + 1] - canal[j] < -0.2)
                            {
                                tempMax = j;
                                break;
                            }
                            else
                            if (j >= (i + 1) * intervalo - 2)
                            {
                                tempMax = j;
                            }
                        }

                        maxList.Add(tempMax);
                    }
                    else if ((point < 1.5 && point2 > 1.5) || (point < 1.5 && point2 > 1.5))
                    {
                        // When the previous difference was a rise above 1.5 and the current one is
                        // not, the peak is the largest sample in original indices (i - 1) *
                        // intervalo to (i + 1) * intervalo - 1, first occurrence on ties.
                        List<double> tempMaxList2 = new List<double>();

                        for (int j = (i - 1) * intervalo; j < (i + 1) * intervalo; j++)
                        {
                            tempMaxList2.Add(canal[j]);
                        }

                        int position = tempMaxList2.IndexOf(tempMaxList2.Max());

                        maxList.Add((i - 1) * intervalo + position);
                    }

                    // Mirror of the falling-edge case: a new rise above 1.5 ends a low plateau,
                    // and the valley is the first sample before a rise larger than 0.2, or the
                    // last scanned index.
                    if (point > 1.5 && point2 < 1.5 && point2 >= 0)
                    {
                        int tempMin = 0;

                        for (int j = (i - 1) * intervalo; j < (i + 1) * intervalo - 1; j++)
                        {
                            if (canal[j + 1] - canal[j] > 0.2)
                            {
                                tempMin = j;
                                break;
                            }
                            else
                            if (j >= (i + 1) * intervalo - 2)
                            {
                                tempMin = j;
                            }
                        }

                        minList.Add(tempMin);

                    }
                    else if ((point > -1.5 && point2 < -1.5) || (point > 1.5 && point2 < -1.5))
                    {
                        // After a difference below -1.5 is followed by one above -1.5, the valley
                        // is the smallest sample in the same two-interval span.
                        List<double> tempMinList2 = new List<double>();

                        for (int j = (i - 1) * intervalo; j < (i + 1) * intervalo; j++)
                        {
                            tempMinList2.Add(canal[j]);
                        }

                        int position = tempMinList2.IndexOf(tempMinList2.Min());

                        minList.Add((i - 1) * intervalo + position);

                    }

                    point2 = point;
                }

                // Thins the lists slot by slot. If valley i is nearer to peak i + 1 than to peak
                // i, peak i is dropped. Otherwise, if valley i is further from peak i than from
                // valley i + 1, valley i is dropped. Example: valley 50 with peaks 20 and 60 gives
                // distances 30 and 10, so peak 20 goes. The loop does not step back after a
                // removal.
                for (int i = 0; i < minList.Count - 1; i++)
                {
                    if (i < maxList.Count - 1)
                    {
                        if (Math.Abs(minList[i] - maxList[i]) > Math.Abs(minList[i] - maxList[i + 1]))
                        {
                            maxList.RemoveAt(i);
                        }
                        else if (Math.Abs(minList[i] - maxList[i]) > Math.Abs(minList[i] - minList[i + 1]))
                        {
                            minList.RemoveAt(i);
                        }
                    }
                }

                // Trims the longer list from its end until both lengths match, so valley i can be
                // paired with peak i.
                while (true)
                {
                    if (maxList.Count > minList.Count)
                        maxList.RemoveAt(maxList.Count - 1);
                    else if (minList.Count > maxList.Count)
                        minList.RemoveAt(minList.Count - 1);
                    else
                        break;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Scores channel pairs against reference half-cycles: each reference interval takes the
        /// first channel pair lying wholly inside it. A pair in the expected direction above
        /// filtroAmplitude is a hit with velocity, latency and precision; a pair in the other
        /// direction is an error. Pairs below filtroAmplitude are removed from the caller's lists.
        /// Returns true when the hit rate exceeds 49 percent.
        /// </summary>
        public static bool CalculaVelocidadesEPrecisaoELatencia(List<double> canal, ref List<int> minList, ref List<int> maxList, List<double> canalReferencia, List<int> minListRef, List<int> maxListRef,
            ref double vacrMaxEsquerda, ref double vacrMaxDireita, ref double vacrMediaEsquerda, ref double vacrMediaDireita, ref double precisaoMediaEsquerda, ref double precisaoMediaDireita,
            ref double latenciaEsquerda, ref double latenciaDireita, ref double acertividade, List<double> times, double filtroAmplitude, ref int nEsq, ref int nDir)
        {
            try
            {
                // Sorting in place also reorders the caller's reference lists, since the same list
                // objects are used; afterwards slot i of minList and maxList form a pair in time
                // order.
                minList.Sort();

                maxList.Sort();

                minListRef.Sort();

                maxListRef.Sort();

                List<double> tempLatenciaEsquerda = new List<double>();

                List<double> tempLatenciaDireita = new List<double>();

                List<double> tempAmplitudeDireita = new List<double>();

                List<double> tempAmplitudeEsquerda = new List<double>();

                List<double> tempVelocidadeEsquerda = new List<double>();

                List<double> tempVelocidadeDireita = new List<double>();

                List<double> tempPrecisaoDireita = new List<double>();

                List<double> tempPrecisaoEsquerda = new List<double>();

                List<double> tempAmplitudeEsqIdeal = new List<double>();

                List<double> tempAmplitudeDirIdeal = new List<double>();


                // acertos counts hits and erros counts pairs in the wrong direction; acertividade
                // is hits over their sum, in percent.
                double acertos = 0;

                double erros = 0;

                // Walks reference slots except the last, and only while a following peak slot
                // exists as well, because each interval needs both slot i + 1 entries.
                for (int i = 0; i < minListRef.Count - 1; i++)
                {
                    if (i < maxListRef.Count - 1)
                    {
                        // Valley-first reference interval: a channel pair counts when both its
                        // valley and its peak lie strictly after reference valley i and before
                        // both reference valley i + 1 and reference peak i + 1.
                        if (minListRef[i] < maxListRef[i])
                        {
                            for (int j = 0; j < minList.Count; j++)
                            {
                                if (j < maxList.Count)
                                {
                                    double amplitudeBatimento = Math.Abs(canal[maxList[j]] - canal[minList[j]]);

                                    double amplitudeIdeal = Math.Abs(canalReferencia[maxListRef[i]] - canalReferencia[minListRef[i]]);

                                    double duracaoBatimento = Math.Abs(times[maxList[j]] - times[minList[j]]);

                                    double velocidade = amplitudeBatimento / duracaoBatimento;

                                    // Latency is the time from reference valley i to the channel
                                    // valley, multiplied by 1000, so points 0.12 apart in times
                                    // give 120.
                                    double latencia = Math.Abs(times[minList[j]] - times[minListRef[i]]) * 1000;

                                    if ((minList[j] > minListRef[i] && minList[j] < minListRef[i + 1] && minList[j] < maxListRef[i + 1]) &&
                                        (maxList[j] > minListRef[i] && maxList[j] < minListRef[i + 1] && maxList[j] < maxListRef[i + 1]))
                                    {
                                        // A valley before its peak matches this interval's
                                        // direction and fills the Direita lists when it is strong
                                        // enough.
                                        if (minList[j] < maxList[j])
                                        {
                                            if (amplitudeBatimento > filtroAmplitude)
                                            {
                                                tempLatenciaDireita.Add(latencia);
                                                tempAmplitudeDireita.Add(amplitudeBatimento);
                                                tempAmplitudeDirIdeal.Add(amplitudeIdeal);
                                                tempVelocidadeDireita.Add(velocidade);
                                                acertos++;
                                            }
                                            else
                                            {
                                                // A weak pair is removed from both caller lists at
                                                // slot j, and the break ends the scan for this
                                                // reference interval.
                                                minList.RemoveAt(j);
                                                maxList.RemoveAt(j);
                                                j--;
                                            }
                                            break;
                                        }
                                        else if (minList[j] > maxList[j])
                                        {
                                            // A pair in the opposite direction counts as an error;
                                            // if it is also weak it is removed first.
                                            if (amplitudeBatimento < filtroAmplitude)
                                            {
                                                minList.RemoveAt(j);
                                                maxList.RemoveAt(j);
                                                j--;
                                            }
                                            erros++;
                                            break;
                                        }
                                    }

                                }
                            }
                        }
                        else if (minListRef[i] > maxListRef[i])
                        {
                            // Peak-first reference interval, mirrored: a peak before its valley
                            // fills the Esquerda lists, and latency runs from reference peak i to
                            // the channel peak.
                            for (int j = 0; j < minList.Count; j++)
                            {
                                if (j < maxList.Count)
                                {
                                    double amplitudeBatimento = Math.Abs(canal[maxList[j]] - canal[minList[j]]);

                                    double amplitudeIdeal = Math.Abs(canalReferencia[maxListRef[i]] - canalReferencia[minListRef[i]]);

                                    double duracaoBatimento = Math.Abs(times[maxList[j]] - times[minList[j]]);

                                    double velocidade = amplitudeBatimento / duracaoBatimento;

                                    double latencia = Math.Abs(times[maxList[j]] - times[maxListRef[i]]) * 1000;

                                    if ((minList[j] > minListRef[i] && minList[j] < minListRef[i + 1] && minList[j] < maxListRef[i + 1]) &&
                                        (maxList[j] > minListRef[i] && maxList[j] < minListRef[i + 1] && maxList[j] < maxListRef[i + 1]))
                                    {
                                        if (minList[j] > maxList[j])
                                        {
                                            if (amplitudeBatimento > filtroAmplitude)
                                            {
                                                tempLatenciaEsquerda.Add(latencia);
                                                tempAmplitudeEsquerda.Add(amplitudeBatimento);
                                                tempAmplitudeEsqIdeal.Add(amplitudeIdeal);
                                                tempVelocidadeEsquerda.Add(velocidade);
                                                acertos++;
                                            }
                                            else
                                            {
                                                minList.RemoveAt(j);
                                                maxList.RemoveAt(j);
                                                j--;
                                            }
                                            break;
                                        }
                                        else if (minList[j] < maxList[j])
                                        {
                                            if (amplitudeBatimento < filtroAmplitude)
                                            {
                                                minList.RemoveAt(j);
                                                maxList.RemoveAt(j);
                                                j--;
                                            }
                                            erros++;
                                            break;
                                        }
                                    }

                                }
                            }
                        }

                    }
                }

                // The last reference interval has no following slot, so the first channel pair
                // lying after both final reference points is scored against them, with latency
                // taken peak to reference peak. Either reference list being empty makes Last
                // throw, and the catch returns false.
                if (minListRef.Last() < maxListRef.Last())
                {
                    for (int i = 0; i < minList.Count; i++)
                    {

                        if (minList[i] > minListRef.Last() && maxList[i] > maxListRef.Last())
                        {

                            if (minList[i] < maxList[i])
                            {
                                double amplitudeBatimento = Math.Abs(canal[maxList[i]] - canal[minList[i]]);

                                double amplitudeIdeal = Math.Abs(canalReferencia[maxListRef.Last()] - canalReferencia[minListRef.Last()]);

                                double duracaoBatimento = Math.Abs(times[maxList[i]] - times[minList[i]]);

                                double velocidade = amplitudeBatimento / duracaoBatimento;

                                double latencia = Math.Abs(times[maxList[i]] - times[maxListRef.Last()]) * 1000;

                                if (amplitudeBatimento > filtroAmplitude)
                                {
                                    tempLatenciaDireita.Add(latencia);
                                    tempAmplitudeDireita.Add(amplitudeBatimento);
                                    tempAmplitudeDirIdeal.Add(amplitudeIdeal);
                                    tempVelocidadeDireita.Add(velocidade);
                                    acertos++;
                                }
                                else
                                {
                                    minList.RemoveAt(i);
                                    maxList.RemoveAt(i);
                                    i--;
                                }
                                break;
                            }

                            // Reached when the pair is not rising; it is counted as an error.
                            erros++;
                            break;
                        }
                    }
                }
                else if (maxListRef.Last() < minListRef.Last())
                {
                    // Mirror for a reference that ends with a valley: a peak-first pair is a left
                    // hit, any other pair an error.
                    for (int i = 0; i < minList.Count; i++)
                    {

                        if (minList[i] > minListRef.Last() && maxList[i] > maxListRef.Last())
                        {

                            if (minList[i] > maxList[i])
                            {
                                double amplitudeBatimento = Math.Abs(canal[maxList[i]] - canal[minList[i]]);

                                double amplitudeIdeal = Math.Abs(canalReferencia[maxListRef.Last()] - canalReferencia[minListRef.Last()]);

                                double duracaoBatimento = Math.Abs(times[maxList[i]] - times[minList[i]]);

                                double velocidade = amplitudeBatimento / duracaoBatimento;

                                double latencia = Math.Abs(times[maxList[i]] - times[maxListRef.Last()]) * 1000;

                                if (amplitudeBatimento > filtroAmplitude)
                                {
                                    tempLatenciaEsquerda.Add(latencia);
                                    tempAmplitudeEsquerda.Add(amplitudeBatimento);
                                    tempAmplitudeEsqIdeal.Add(amplitudeIdeal);
                                    tempVelocidadeEsquerda.Add(velocidade);
                                    acertos++;
                                }
                                else
                                {
                                    minList.RemoveAt(i);
                                    maxList.RemoveAt(i);
                                    i--;
                                }
                                break;
                            }

                            erros++;
                            break;
                        }
                    }
                }

                // Precision is the channel amplitude as a percentage of the matching reference
                // amplitude: 3 against an ideal 4 gives 75.
                for (int i = 0; i < tempAmplitudeDireita.Count; i++)
                {
                    if (i < tempAmplitudeDirIdeal.Count)
                        tempPrecisaoDireita.Add((tempAmplitudeDireita[i] / tempAmplitudeDirIdeal[i]) * 100);
                }

                for (int i = 0; i < tempAmplitudeEsquerda.Count; i++)
                {
                    if (i < tempAmplitudeEsqIdeal.Count)
                        tempPrecisaoEsquerda.Add((tempAmplitudeEsquerda[i] / tempAmplitudeEsqIdeal[i]) * 100);
                }

                // nEsq and nDir report how many hits each side collected.
                nEsq = tempVelocidadeEsquerda.Count;

                nDir = tempVelocidadeDireita.Count;

                // Averages and maxima are written only for sides with hits; otherwise the caller's
                // values stay.
                if (tempLatenciaEsquerda.Count > 0)
                    latenciaEsquerda = tempLatenciaEsquerda.Average();
                if (tempLatenciaDireita.Count > 0)
                    latenciaDireita = tempLatenciaDireita.Average();

                if (tempPrecisaoEsquerda.Count > 0)
                    precisaoMediaEsquerda = tempPrecisaoEsquerda.Average();
                if (tempPrecisaoDireita.Count > 0)
                    precisaoMediaDireita = tempPrecisaoDireita.Average();

                if (tempVelocidadeEsquerda.Count > 0)
                    vacrMediaEsquerda = tempVelocidadeEsquerda.Average();
                if (tempVelocidadeDireita.Count > 0)
                    vacrMediaDireita = tempVelocidadeDireita.Average();

                if (tempVelocidadeEsquerda.Count > 0)
                    vacrMaxEsquerda = tempVelocidadeEsquerda.Max();
                if (tempVelocidadeDireita.Count > 0)
                    vacrMaxDireita = tempVelocidadeDireita.Max();

                // With 7 hits and 3 errors acertividade is 70 and the method returns true. With no
                // hits acertividade is not written, so the return then depends on the value the
                // caller passed in.
                if (acertos > 0)
                    acertividade = (acertos / (acertos + erros) * 100);

                if (acertividade > 49)
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Calcula a assimetria percentual entre as médias do lado esquerdo e do lado direito
        /// </summary>
        /// <param name="mediaEsq">média do lado esquerdo</param>
        /// <param name="mediaDir">média do lado direito</param>
        /// <param name="sentido">lado predominante</param>
        /// <returns>valor da assimetria</returns>
        public static double CalculaAssimetria(double mediaEsq, double mediaDir, ref string sentido)
        {
            double assimetria = 0;

            // Returns the shortfall of the smaller mean relative to the larger, in percent, and
            // names the larger side: left 8 and right 6 give 100 - 75 = 25 and Esquerda. A zero on
            // either side yields 0 instead of dividing by it.
            if (mediaEsq == 0 || mediaDir == 0)
            {
                assimetria = 0;
            }
            else
            {
                if (mediaEsq > mediaDir)
                {
                    assimetria = (100 - (mediaDir / mediaEsq) * 100);
                    sentido = "Esquerda";
                }
                else if (mediaDir > mediaEsq)
                {
                    assimetria = (100 - (mediaEsq / mediaDir) * 100);
                    sentido = "Direita";
                }
                else
                {
                    assimetria = 0;
                }

            }
            // Whenever the result is 0, including equal means or a zero input, sentido is cleared
            // to an empty string.
            if (assimetria == 0)
                sentido = "";
            return assimetria;
        }

        /// <summary>
        /// Método que calcula o VACL passando os picos e vales manualmente
        /// </summary>
        /// <param name="canal">resultado</param>
        /// <param name="times">lista com os valores de tempo do resultado</param>
        /// <param name="minList">valores de picos</param>
        /// <param name="maxList">valores de vales</param>
        /// <param name="media">média dos valores de velocidade</param>
        /// <param name="sentido">sentido do nistágmo</param>
        /// <param name="offsetPosicoes">diferença de offset entre os valores para serem considerados</param>
        /// <param name="countBatimentos">quantidade de batimentos do nistágmo</param>
        /// <param name="frequencia">frequencia do nistágmo</param>
        /// <param name="posicaoInicioBatimento">posição inicial do nistágmo</param>
        /// <param name="posicaoFimBatimento">posição final do nistágmo</param>
        /// <returns></returns>
        public static double CalculaVACLManual(List<double> canal, List<double> times, List<int> minList,
            List<int> maxList, ref double media, ref string sentido, int offsetPosicoes, ref double frequencia, ref int countBatimentos,
            ref int posicaoInicioBatimento, ref int posicaoFimBatimento)
        {
            try
            {
                List<double> velocidades = new List<double>();

                List<string> sentidos = new List<string>();

                double velocidadeMaxima = 0;

                // micro velocidades
                for (int i = 0; i < minList.Count; i++)
                {
                    // Pairs valley i with peak i by slot, both shifted back by offsetPosicoes to
                    // index canal and times; a maxList shorter than minList makes the index fail,
                    // and the catch returns 0.
                    double amplitude = Math.Abs(canal[maxList[i] - offsetPosicoes] - canal[minList[i] - offsetPosicoes]);

                    double dureza = Math.Abs(times[maxList[i] - offsetPosicoes] - times[minList[i] - offsetPosicoes]);

                    double velocidade = amplitude / dureza;

                    velocidades.Add(velocidade);

                    // A pair whose peak comes after its valley is labelled Esquerda, the reverse
                    // Direita, and equal positions NA.
                    if (maxList[i] > minList[i])
                        sentidos.Add("Esquerda");
                    else if (maxList[i] < minList[i])
                        sentidos.Add("Direita");
                    else
                        sentidos.Add("NA");
                }

                // sentido names a side only when every pair agrees; any mixture or an NA pair
                // gives NA.
                if (sentidos.Contains("Esquerda") && !sentidos.Contains("Direita") && !sentidos.Contains("NA"))
                    sentido = "Esquerda";
                else if (!sentidos.Contains("Esquerda") && sentidos.Contains("Direita") && !sentidos.Contains("NA"))
                    sentido = "Direita";
                else
                    sentido = "NA";

                if (velocidades.Count > 0)
                {
                    media = velocidades.Average();

                    velocidadeMaxima = velocidades.Max();
                    countBatimentos = velocidades.Count;

                    // Frequency needs more than two beats and uses the mean spacing between
                    // consecutive peaks, so peaks 0.5 apart in times give 2; with fewer beats
                    // frequencia keeps the caller's value.
                    if(countBatimentos > 2)
                    {
                        List<double> sentidoTemp = new List<double>();

                        for (int i = 0; i < maxList.Count - 1; i++)
                        {
                            sentidoTemp.Add(Math.Abs(times[maxList[i + 1] - offsetPosicoes] - times[maxList[i] - offsetPosicoes]));
                        }

                        if (sentidoTemp.Count > 0)
                        {
                            double tempAverageTime = sentidoTemp.Average();

                            if (tempAverageTime != 0)
                                frequencia = 1 / tempAverageTime;
                        }
                    }

                    // The reported window pads the beats by 20 samples: for Esquerda it runs from
                    // the first valley minus 20 to the last peak plus 20, clamped below at 0 and
                    // clamped at the end of the channel. These positions keep offsetPosicoes,
                    // unlike the reads from canal above.
                    if (string.Equals(sentido, "Esquerda"))
                    {
                        posicaoInicioBatimento = minList.Min() - 20;

                        if (posicaoInicioBatimento < 0)
                            posicaoInicioBatimento = 0;

                        posicaoFimBatimento = maxList.Max() + 20;

                        if (posicaoFimBatimento >= canal.Count + offsetPosicoes)
                            posicaoFimBatimento = canal.Count - 1;
                    }
                    else if (string.Equals(sentido, "Direita"))
                    {
                        // For Direita the window runs from the first peak to the last valley, with
                        // the same padding and clamping.
                        posicaoInicioBatimento = maxList.Min() - 20;

                        if (posicaoInicioBatimento < 0)
                            posicaoInicioBatimento = 0;

                        posicaoFimBatimento = minList.Max() + 20;

                        if (posicaoFimBatimento >= canal.Count + offsetPosicoes)
                            posicaoFimBatimento = canal.Count - 1;
                    }

                    // Returns the largest pair velocity, while media, countBatimentos, frequencia
                    // and the window go back through the ref parameters; with no pairs it returns
                    // 0 and leaves them untouched.
                    return velocidadeMaxima;
                }
                else
                    return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return 0;
            }
        }
    }
}
