/*
 * Stores a hue in degrees with saturation and brightness in 0..1, converts that triple to a
 * System.Drawing.Color with the HSL lightness formula, and builds one from a Color through GetHue,
 * GetSaturation and GetBrightness. The property setters normalise every value, so the constructor
 * and Gradient rely on them for range checks. Gradient reuses a single instance, changing only Hue
 * for each step and reading Color each time.
 */
using System;
using System.Drawing;

namespace ColorTools
{
    class HsbColor
    {
        float hue;
        float saturation;
        float brightness;

        public float Hue
        {
            get { return hue; }
            // Abs runs before the modulo, so 370 gives 10 and -30 gives 30.
            set { hue = Math.Abs(value) % 360; }
        }
        public float Saturation
        {
            get { return saturation; }
            // Clamped to 0..1, e.g. 1.4 gives 1 and -0.2 gives 0.
            set { saturation = Math.Max(Math.Min(1, value), 0); }
        }
        public float Brightness
        {
            get { return brightness; }
            set { brightness = Math.Max(Math.Min(1, value), 0); }
        }

        private HsbColor()
        {
        }

        public HsbColor(float hue, float saturation, float brightness)
        {
            Hue = hue;
            Saturation = saturation;
            Brightness = brightness;
        }

        public Color Color
        {
            get
            {
                double[] rgb = { 0, 0, 0 };
                double t2;
                double R = 0, G = 0, B = 0;

                if (brightness == 0) // gray
                {
                    R = G = B = 0;
                }
                else if (saturation == 0) // also gray
                {
                    R = G = B = brightness;
                }
                else
                {
                    // Worked case: hue 0, saturation 1, brightness 0.5 give t2 = 1 and t1 = 0; the
                    // red third (1/3) takes the t2 branch, green (0) gives t1, and blue (-1/3
                    // wrapped to 2/3) falls to t1, so the result is (255, 0, 0).
                    if (brightness <= 0.5)
                        t2 = brightness * (1.0 + saturation);
                    else
                        t2 = brightness + saturation - (brightness * saturation);

                    double t1 = 2.0 * brightness - t2;
                    double h = (hue / 360.0);
                    // Offsets of +1/3, 0 and -1/3 of a turn pick red, green and blue in that
                    // order; the loop wraps each back into 0..1.
                    double[] t3 = new double[]{h + (1.0 / 3.0), h, h - (1.0 / 3.0)};

                    for (int i = 0; i < 3; i++)
                    {
                        if (t3[i] < 0)
                            t3[i] += 1.0;

                        if (t3[i] > 1)
                            t3[i] -= 1.0;

                        if (6.0 * t3[i] < 1.0)
                            rgb[i] = t1 + (t2 - t1) * t3[i] * 6.0;

                        else if(2.0 * t3[i] < 1.0)
                            rgb[i] = t2;

                        else if(3.0 * t3[i] < 2.0)
                            rgb[i] = (t1 + (t2 - t1) * ((2.0 / 3.0) - t3[i]) * 6.0);

                        else
                            rgb[i] = t1;
                    }

                    R = rgb[0];
                    G = rgb[1];
                    B = rgb[2];
                }

                // Channels are in 0..1, so the casts stay in 0..255; they truncate, so 0.5 gives
                // 127.
                return Color.FromArgb((int)(R * 255), (int)(G * 255), (int)(B * 255));
            }
        }

        public static HsbColor FromRgb(byte r, byte g, byte b)
        {
            return FromColor(Color.FromArgb(r, g, b));
        }

        public static HsbColor FromColor(System.Drawing.Color color)
        {
            return new HsbColor(color.GetHue(), color.GetSaturation(), color.GetBrightness());
        }

        public static System.Drawing.Color[] Gradient(float startHue, float endHue, float saturation, float brightness, int numSteps)
        {
            HsbColor color = new HsbColor(0, saturation, brightness);

            Color[] gradient = new Color[numSteps];
            // Hue advances by i/numSteps of |endHue - startHue| from startHue, so endHue itself is
            // never reached: 0 to 120 in 4 steps gives 0, 30, 60, 90, and a start above the end
            // still climbs upward.
            for (int i = 0; i < numSteps; ++i)
            {
                float stepHue = i;
                stepHue /= numSteps;
                stepHue *= Math.Abs(endHue - startHue);
                stepHue += startHue;

                color.Hue = stepHue;

                gradient[i] = color.Color;
            }

            return gradient;
        }
    }
}
