/*
 * Draws visual stimuli for a test screen on a canvas with a translucent dark background. The
 * constructor works out a pixels-per-degree factor once, from the configured screen size and the
 * width of the chosen screen. SetProva stores the test name and lays out the shapes for that test:
 * three rows of bars for "Rastreio Optocinético", or one centred rectangle for any other test.
 * SetPositionReferencia then moves those shapes to a reference point given in degrees, so it
 * relies on SetProva having been called first with the same name and on the canvas already having
 * its size.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using TelreVex.Model;

namespace TelreVex.View
{
    /// <summary>
    /// Lógica interna para TelaEstimulosWPF.xaml
    /// </summary>
    public partial class TelaEstimulosWPF : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Indexes into tabelaPolegadasXLarguraCM, one per supported screen size; TESTE is the
        /// entry used when the configured size is 14.
        /// </summary>
        private const int POL32 = 0;
        private const int POL40 = 1;
        private const int POL43 = 2;
        private const int POL46 = 3;
        private const int POL49 = 4;
        private const int POL50 = 5;
        private const int TESTE = 6;
        /// <summary>
        /// Pixels per degree, set once in the constructor; it scales both the bar spacing and every
        /// reference offset.
        /// </summary>
        private float pixelsPorGrau;
        private Rectangle rectangle;
        /// <summary>
        /// Middle row of bars, the only row that SetPositionReferencia moves.
        /// </summary>
        private Rectangle[] rectangles;
        /// <summary>
        /// Fixed top and bottom rows for the optokinetic test; SetProva adds them first, so they
        /// are the first 2 × quantRec children of the canvas.
        /// </summary>
        private Rectangle[] rectanglesAtrapalhar;
        private Rectangle[] rectanglesAtrapalhar2;
        /// <summary>
        /// Per-size values, divided by 100 in the constructor; their order follows the POL32 to
        /// TESTE indexes.
        /// </summary>
        private int[] tabelaPolegadasXLarguraCM = new int[] { 73, 89, 94, 105, 107, 112, 41 };
        /// <summary>
        /// Replaced in the constructor by the number of 5-degree steps that fit across the screen,
        /// plus one.
        /// </summary>
        private int quantRec = 12;
        private String prova = "";
        private float tamanhoRetangulo = 20;

        public TelaEstimulosWPF()
        {
            InitializeComponent();
            Controller.ConfiguracoesSistema controller = new Controller.ConfiguracoesSistema();
            float polegadasXCM = 1;
            int tamTela = controller.GetTamanhoTela();
            // A size with no entry here leaves polegadasXCM at 1.
            if (tamTela == 32)
                polegadasXCM = tabelaPolegadasXLarguraCM[POL32] / 100.0f;
            else if (tamTela == 40)
                polegadasXCM = tabelaPolegadasXLarguraCM[POL40] / 100.0f;
            else if (tamTela == 43)
                polegadasXCM = tabelaPolegadasXLarguraCM[POL43] / 100.0f;
            else if (tamTela == 46)
                polegadasXCM = tabelaPolegadasXLarguraCM[POL46] / 100.0f;
            else if (tamTela == 49)
                polegadasXCM = tabelaPolegadasXLarguraCM[POL49] / 100.0f;
            else if (tamTela == 50)
                polegadasXCM = tabelaPolegadasXLarguraCM[POL50] / 100.0f;
            else if (tamTela == 14)
                polegadasXCM = tabelaPolegadasXLarguraCM[TESTE] / 100.0f;

            System.Windows.Media.SolidColorBrush brush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(100, 255, 255, 255));
            System.Windows.Media.SolidColorBrush brushRetangulo = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(120, 255, 255, 255));
            System.Windows.Media.SolidColorBrush background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(205, 0, 0, 0));

            this.Background = background;

            var screens = System.Windows.Forms.Screen.AllScreens;
            int telaCentral = 0;

            // With two or more screens, the stimulus goes to whichever of the first two is not
            // primary; with one screen, or when neither of the first two is primary, index 0 is
            // used.
            if (screens.Length > 1)
            {
                if (screens[0].Primary)
                    telaCentral = 1;
                else if(screens[1].Primary)
                    telaCentral = 0;
            }

            float tamanhoMonitorXPixels = screens[telaCentral].Bounds.Width;
            float tamanhoMonitorYPixels = screens[telaCentral].Bounds.Height;

            float tamanhoMonitorXCM = tamanhoMonitorXPixels / polegadasXCM;//Medida do monitor em cm no eixo X

            // Fixed value of 3000 / (tan(30°) × 100), about 51.96.
            float distanciaOlhoScreenCM = 3000 / ((float)Math.Tan(Math.PI / 6) * 100);

            // Example: a 40-inch setting gives 0.89, so a 1920-pixel-wide screen yields 1920 /
            // 0.89 ≈ 2157.3, and 2157.3 / 51.96 ≈ 41.5 pixels per degree.
            pixelsPorGrau = tamanhoMonitorXCM / distanciaOlhoScreenCM;

            tamanhoRetangulo = 5 * pixelsPorGrau;
            // At 41.5 pixels per degree a step is about 207.6 pixels, so 1920 / 207.6 ≈ 9.25
            // truncates to 9 and quantRec becomes 10; the extra bar fills the partial step at the
            // right edge.
            quantRec = (int)(tamanhoMonitorXPixels / tamanhoRetangulo) + 1;
            rectangles = new Rectangle[quantRec];

            for (int i = 0; i < rectangles.Length; i++)
            {
                // Each bar is a third of the screen height, so the top, middle and bottom rows
                // together span the screen.
                rectangles[i] = new Rectangle
                {
                    Width = 20,
                    Height = tamanhoMonitorYPixels / 3,
                    Fill = brush,
                    Stroke = brushRetangulo
                };
            }

            rectanglesAtrapalhar = new Rectangle[quantRec];
            for (int i = 0; i < rectanglesAtrapalhar.Length; i++)
            {
                rectanglesAtrapalhar[i] = new Rectangle
                {
                    Width = 20,
                    Height = tamanhoMonitorYPixels / 3,
                    Fill = brush,
                    Stroke = brushRetangulo
                };
            }

            rectanglesAtrapalhar2 = new Rectangle[quantRec];
            for (int i = 0; i < rectanglesAtrapalhar2.Length; i++)
            {
                rectanglesAtrapalhar2[i] = new Rectangle
                {
                    Width = 20,
                    Height = tamanhoMonitorYPixels / 3,
                    Fill = brush,
                    Stroke = brushRetangulo
                };
            }

            // Single 20 by 60 target used by every test other than the optokinetic one.
            rectangle = new Rectangle
            {
                Width = 20,
                Height = 60,
                Fill = brush,
                Stroke = brushRetangulo
            };

            drawingCanvas.Children.Add(rectangle);
            // Rounds layout positions to whole device pixels, so bars placed at fractional degree
            // offsets draw with sharp edges.
            this.UseLayoutRounding = true;
        }

        public void SetProva(String prova)
        {
            this.prova = prova;
            Controller.ConfiguracoesAldara controllerAldara = new Controller.ConfiguracoesAldara();

            // String.Equals is an exact, case-sensitive match, so any other spelling falls to the
            // single-rectangle branch.
            if (String.Equals(prova, "Rastreio Optocinético"))
            {
                drawingCanvas.Children.RemoveRange(0, drawingCanvas.Children.Count);
                for (int i = 0; i < rectanglesAtrapalhar.Length; i++)
                {
                    // Top row: one bar every 5 degrees, shifted 1.75 degrees right; the bottom row
                    // uses 3.25 degrees, so the two rows are staggered.
                    Canvas.SetLeft(rectanglesAtrapalhar[i], i * 5 * pixelsPorGrau + 1.75*pixelsPorGrau);
                    Canvas.SetTop(rectanglesAtrapalhar[i], 0);
                    drawingCanvas.Children.Add(rectanglesAtrapalhar[i]);
                }
                
                for (int i = 0; i < rectanglesAtrapalhar2.Length; i++)
                {
                    Canvas.SetLeft(rectanglesAtrapalhar2[i], i * 5 * pixelsPorGrau + 3.25 * pixelsPorGrau);
                    // ActualHeight is 0 before the canvas has been laid out, so calling this too
                    // early puts every row at or above the top edge.
                    Canvas.SetTop(rectanglesAtrapalhar2[i], 2*drawingCanvas.ActualHeight / 3);
                    drawingCanvas.Children.Add(rectanglesAtrapalhar2[i]);
                }

                for (int i = 0; i < rectangles.Length; i++)
                {
                    // Middle-row spacing comes from the configured Amplitude1Opto, in degrees,
                    // until SetPositionReferencia replaces it with the current routine's
                    // Amplitude.
                    Canvas.SetLeft(rectangles[i], i*controllerAldara.Amplitude1Opto*pixelsPorGrau);
                    Canvas.SetTop(rectangles[i], (drawingCanvas.ActualHeight / 2) - (rectangles[i].Height / 2));
                    drawingCanvas.Children.Add(rectangles[i]);
                }

            }
            else
            {
                drawingCanvas.Children.RemoveRange(0, drawingCanvas.Children.Count);
                // Centres the rectangle on the canvas; the reference point moves it from here
                // later.
                Canvas.SetLeft(rectangle, (drawingCanvas.ActualWidth / 2) - (rectangle.Width / 2));
                Canvas.SetTop(rectangle, (drawingCanvas.ActualHeight / 2) - (rectangle.Height / 2));
                drawingCanvas.Children.Add(rectangle);
            }
        }

        public void SetPositionReferencia(System.Drawing.PointF referencia)
        {
            if (String.Equals(prova, "Rastreio Optocinético"))
            {
                // While rotinaAtual is -1, the bars stay where SetProva left them.
                if (RastreioOptocinetico.rotinaAtual != -1)
                {
                    // Drops only the middle row, which SetProva added after the 2 × quantRec fixed
                    // bars; each bar is removed before it is added again, so it stays a single
                    // child of the canvas.
                    drawingCanvas.Children.RemoveRange(quantRec * 2, drawingCanvas.Children.Count - (quantRec * 2));

                    for (int i = 0; i < rectangles.Length; i++)
                    {
                        // Example: Amplitude 5, referencia.X 2 and 41.5 pixels per degree put bar
                        // 3 at (3 × 5 + 2) × 41.5 = 705.5; Y is ignored here, so the row keeps its
                        // vertical position.
                        Canvas.SetLeft(rectangles[i], i * RastreioOptocinetico.rotinas[RastreioOptocinetico.rotinaAtual].Amplitude * pixelsPorGrau + referencia.X * pixelsPorGrau);
                        drawingCanvas.Children.Add(rectangles[i]);
                    }
                }
            }
            else
            {
                if (String.Equals(prova, "Nistagmo Semi-Espontâneo"))
                {
                    drawingCanvas.Children.RemoveRange(0, drawingCanvas.Children.Count);

                    // Keeps the rectangle inside the canvas. Its centre is the canvas middle plus
                    // X degrees, and if half of it would pass an edge it is pinned to that edge.
                    // Example: width 1920, 41.5 pixels per degree and X = -30 give a centre of 960
                    // - 1245 = -285, so Left becomes 0.
                    if ((drawingCanvas.ActualWidth / 2) + referencia.X * pixelsPorGrau < rectangle.Width / 2)
                    {
                        Canvas.SetLeft(rectangle, 0);
                    }

                    else if ((drawingCanvas.ActualWidth / 2) + referencia.X * pixelsPorGrau > drawingCanvas.ActualWidth - rectangle.Width / 2)
                    {
                        Canvas.SetLeft(rectangle, drawingCanvas.ActualWidth - rectangle.Width);
                    }
                    else
                    {
                        Canvas.SetLeft(rectangle, (drawingCanvas.ActualWidth / 2) + referencia.X * pixelsPorGrau - rectangle.Width / 2);
                    }
                    
                    // Y is subtracted from the centre, so a positive Y moves the rectangle up; the
                    // same edge pinning applies vertically.
                    if ((drawingCanvas.ActualHeight / 2) - referencia.Y * pixelsPorGrau < rectangle.Height / 2)
                    {
                        Canvas.SetTop(rectangle, 0);
                    }
                    else if ((drawingCanvas.ActualHeight / 2) - referencia.Y * pixelsPorGrau > drawingCanvas.ActualHeight - rectangle.Height / 2)
                    {
                        Canvas.SetTop(rectangle, drawingCanvas.ActualHeight - rectangle.Height);
                    }
                    else
                    {
                        Canvas.SetTop(rectangle, (drawingCanvas.ActualHeight / 2) - referencia.Y * pixelsPorGrau - rectangle.Height / 2);
                    }
                    drawingCanvas.Children.Add(rectangle);
                }
                else
                {
                    drawingCanvas.Children.RemoveRange(0, drawingCanvas.Children.Count);
                    // There is no clamping here, so a large offset can place the rectangle partly
                    // or fully off the canvas; the cast to int drops the fraction toward zero.
                    Canvas.SetLeft(rectangle, (int)((drawingCanvas.ActualWidth / 2) + referencia.X * pixelsPorGrau - rectangle.Width / 2));
                    Canvas.SetTop(rectangle, (int)((drawingCanvas.ActualHeight / 2) - referencia.Y * pixelsPorGrau - rectangle.Height / 2));
                    drawingCanvas.Children.Add(rectangle);
                }

               
            }


        }
    }
}
