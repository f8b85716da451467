/*
 * Switches the whole application between a night and a day palette and recolors control trees to
 * match. Setting Theme calls SwitchColors, which writes the static DarkUI Colors fields shared by
 * every DarkUI control, fills this instance's BackColor, BackColorLight, ForeColor and
 * BorderColor, and sets the attitude display colors on MainView's static dock. ApplyTheme then
 * walks a ControlCollection and all its descendants, painting each control with those instance
 * colors and swapping icons on a few known control types, so Theme must be assigned before
 * ApplyTheme is called. SwitchIcons is separate and swaps the map toolbar images for a scheme
 * passed in directly.
 */
using System.Windows.Forms;
using System.Drawing;
using DarkUI.Config;
using System.Linq;
using System;

namespace torsaFen.SeldaTra
{
    public class ColorTheme
    {
        /// <summary>
        /// Night and Day select a palette, while Unchanged leaves the DarkUI palette, the map icons
        /// and the joystick colors untouched.
        /// </summary>
        public enum ColorScheme
        {
            Night,
            Day,
            Unchanged
        }
        /// <summary>
        /// Starts as Night, but SwitchColors does not run until Theme is assigned, so the four
        /// color properties hold default(Color) on a fresh instance.
        /// </summary>
        private ColorScheme _theme = ColorScheme.Night;

        public Color BackColor { get; set; }
        public Color BackColorLight { get; set; }
        public Color ForeColor { get; set; }
        public Color BorderColor { get; set; }
        /// <summary>
        /// Assigning this reruns SwitchColors even when the value is the same as before. ApplyTheme
        /// and ApplyColorToControl read the stored value to pick icons and joystick colors.
        /// </summary>
        public ColorScheme Theme
        {
            get { return _theme;  }
            set { _theme = value; SwitchColors(value); }
        }

        /// <summary>
        /// Each theme branch writes the global DarkUI palette and returns early. Only Unchanged
        /// breaks out of the switch to the assignments at the end, so it keeps the DarkUI palette
        /// but still sets the instance colors to the night-style values.
        /// </summary>
        public void SwitchColors(ColorScheme scheme)
        {
            switch (scheme)
            {         
                case ColorScheme.Unchanged:
                    {
                        break;
                    }

                case ColorScheme.Day:
                    {

                        // Day palette: most backgrounds share the same near-white (250,250,250),
                        // with a slightly darker header and dark background, pale blue highlight
                        // and selection accents, and black text.
                        Colors.GreyBackground = Color.FromArgb(250, 250, 250);
                        Colors.HeaderBackground = Color.FromArgb(245, 245, 245);
                        Colors.BlueBackground = Color.FromArgb(250, 250, 250);
                        Colors.DarkBlueBackground = Color.FromArgb(250, 250, 250);
                        Colors.DarkBackground = Color.FromArgb(235, 235, 235);
                        Colors.MediumBackground = Color.FromArgb(250, 250, 250);
                        Colors.LightBackground = Color.FromArgb(250, 250, 250);
                        Colors.LighterBackground = Color.FromArgb(204, 222, 233);
                        Colors.LightestBackground = Color.Black;
                        Colors.LightBorder = Color.LightGray;
                        Colors.DarkBorder = Color.LightGray;
                        Colors.LightText = Color.Black;
                        Colors.DisabledText = Color.LightGray;
                        Colors.BlueHighlight = Color.FromArgb(204, 222, 233);
                        Colors.BlueSelection = Color.FromArgb(250, 250, 250);
                        Colors.GreyHighlight = Color.FromArgb(222, 222, 222);
                        Colors.GreySelection = Color.FromArgb(204, 222, 233);
                        Colors.DarkGreySelection = Color.FromArgb(250, 250, 250);
                        Colors.DarkBlueBorder = Color.FromArgb(221, 232, 240); 
                        Colors.LightBlueBorder = Color.LightGray;
                        Colors.ActiveControl = Color.FromArgb(237, 242, 246);
                        // This comes after the palette assignments so that BackColor picks up the
                        // (250,250,250) just written to GreyBackground; moving it earlier would
                        // capture the previous theme's grey.
                        BackColor = DarkUI.Config.Colors.GreyBackground;
                        BackColorLight = Color.White;
                        BorderColor = Color.Gray;
                        ForeColor = Color.FromArgb(50, 50, 50);

                        //hanle pfd
                        MainView._dockAHRS.PFD.SkyStartColor = Color.FromArgb(85, 142, 187);
                        // The day and night branches set identical sky (85,142,187) and ground
                        // (80,55,35) colors, with start equal to end, so the attitude display does
                        // not change with the theme.
                        MainView._dockAHRS.PFD.SkyEndColor = Color.FromArgb(85, 142, 187);
                        MainView._dockAHRS.PFD.GroundStartColor = Color.FromArgb(80, 55, 35);
                        MainView._dockAHRS.PFD.GroundEndColor = Color.FromArgb(80, 55, 35);
                        return;
                    }
                // Night, and any other value that reaches this branch, replaces the DarkUI palette
                // with a dark grey scheme and light grey text (220,220,220).
                default:
                    {
                        // now apply night theme
                        Colors.GreyBackground = Color.FromArgb(60, 63, 65);
                        Colors.HeaderBackground = Color.FromArgb(57, 60, 62);
                        Colors.BlueBackground = Color.FromArgb(66, 77, 95);
                        Colors.DarkBlueBackground = Color.FromArgb(52, 57, 66);
                        Colors.DarkBackground = Color.FromArgb(43, 43, 43);
                        Colors.MediumBackground = Color.FromArgb(49, 51, 53);
                        Colors.LightBackground = Color.FromArgb(69, 73, 74);
                        Colors.LighterBackground = Color.FromArgb(95, 101, 102);
                        Colors.LightestBackground = Color.FromArgb(178, 178, 178);
                        Colors.LightBorder = Color.FromArgb(81, 81, 81);
                        Colors.DarkBorder = Color.FromArgb(51, 51, 51);
                        Colors.LightText = Color.FromArgb(220, 220, 220);
                        Colors.DisabledText = Color.FromArgb(153, 153, 153);
                        Colors.BlueHighlight = Color.FromArgb(92, 92, 92);
                        Colors.BlueSelection = Color.FromArgb(75, 110, 175);
                        Colors.GreyHighlight = Color.FromArgb(122, 128, 132);
                        Colors.GreySelection = Color.FromArgb(92, 92, 92);
                        Colors.DarkGreySelection = Color.FromArgb(82, 82, 82);
                        Colors.DarkBlueBorder = Color.FromArgb(51, 61, 78); 
                        Colors.LightBlueBorder = Color.FromArgb(86, 97, 114);
                        Colors.ActiveControl = Color.FromArgb(159, 178, 196);
                        // Same ordering reason as in the day branch: GreyBackground is read after
                        // it has been set to (60,63,65).
                        BackColor = DarkUI.Config.Colors.GreyBackground;
                        BackColorLight = Color.Black;
                        ForeColor = Color.FromArgb(255, 255, 255);
                        BorderColor = Color.DimGray;

                        //hanle pfd
                        MainView._dockAHRS.PFD.SkyStartColor = Color.FromArgb(85, 142, 187);
                        MainView._dockAHRS.PFD.SkyEndColor = Color.FromArgb(85, 142, 187);
                        MainView._dockAHRS.PFD.GroundStartColor = Color.FromArgb(80, 55, 35);
                        MainView._dockAHRS.PFD.GroundEndColor = Color.FromArgb(80, 55, 35);
                        return;
                    }             
            }

            // Reached only from the Unchanged case.
            BackColor = DarkUI.Config.Colors.GreyBackground;
            BackColorLight = Color.Black;
            ForeColor = Color.FromArgb(255, 255, 255);
            BorderColor = Color.DimGray;
        }

        /// <summary>
        /// Works independently of Theme: the scheme argument alone picks the icon set. Any value
        /// other than Day or Unchanged, including Night, takes the default branch with the plain
        /// resource images.
        /// </summary>
        public void SwitchIcons(ColorScheme scheme)
        {
            switch (scheme)
            {
                case ColorScheme.Unchanged:
                    {
                        break;
                    }

                default:
                    {
                        // map icons
                        MainView._dockMap.BTN_wp_Takeoff.BackgroundImage = Properties.Resources.takeoff;
                        MainView._dockMap.BTN_wp_Waypoint.BackgroundImage = Properties.Resources.waypoint;
                        MainView._dockMap.BTN_wp_Loiter.BackgroundImage = Properties.Resources.loiter;
                        MainView._dockMap.BTN_wp_Survey.BackgroundImage = Properties.Resources.survey;
                        MainView._dockMap.BTN_wp_Land.BackgroundImage = Properties.Resources.land;
                        MainView._dockMap.BTN_wp_Coridor.BackgroundImage = Properties.Resources.corridor;
                        MainView._dockMap.BTN_wp_POI.BackgroundImage = Properties.Resources.poi;
                        MainView._dockMap.BTN_wp_NoFlyTool.BackgroundImage = Properties.Resources.geoPoly;
                        MainView._dockMap.BTN_ZoomIn.BackgroundImage = Properties.Resources.plus;
                        MainView._dockMap.BTN_ZoomOut.BackgroundImage = Properties.Resources.minus;

                        // map control tool icons
                        MainView._dockMap.ITB_ChangeAirspeed.SwitchIcons(false);
                        MainView._dockMap.ITB_ChangeAltitude.SwitchIcons(false);
                        MainView._dockMap.ITB_ChangeLoiterRadius.SwitchIcons(false);
                        MainView._dockMap.ITB_ChangeLoiterYaw.SwitchIcons(false);
                        break;
                    }
                // Placing Day after default does not matter, because a C# switch matches the Day
                // label whatever its position.
                case ColorScheme.Day:
                    {
                        // map icons
                        MainView._dockMap.BTN_wp_Takeoff.BackgroundImage = Properties.Resources.takeoff_b;
                        MainView._dockMap.BTN_wp_Waypoint.BackgroundImage = Properties.Resources.waypoint_b;
                        MainView._dockMap.BTN_wp_Loiter.BackgroundImage = Properties.Resources.loiter_b;
                        MainView._dockMap.BTN_wp_Survey.BackgroundImage = Properties.Resources.survey_b;
                        MainView._dockMap.BTN_wp_Land.BackgroundImage = Properties.Resources.land_b;
                        MainView._dockMap.BTN_wp_Coridor.BackgroundImage = Properties.Resources.corridor_b;
                        MainView._dockMap.BTN_wp_POI.BackgroundImage = Properties.Resources.poi_b;
                        MainView._dockMap.BTN_wp_NoFlyTool.BackgroundImage = Properties.Resources.geoPoly_b;
                        MainView._dockMap.BTN_ZoomIn.BackgroundImage = Properties.Resources.plus_b;
                        MainView._dockMap.BTN_ZoomOut.BackgroundImage = Properties.Resources.minus_b;

                        // map control tool icons
                        MainView._dockMap.ITB_ChangeAirspeed.SwitchIcons(true);
                        MainView._dockMap.ITB_ChangeAltitude.SwitchIcons(true);
                        MainView._dockMap.ITB_ChangeLoiterRadius.SwitchIcons(true);
                        MainView._dockMap.ITB_ChangeLoiterYaw.SwitchIcons(true);
                        break;
                    }
            }
        }

        /// <summary>
        /// apply color theme to controls
        /// </summary>
        /// <param name="controls"></param>
        public void ApplyTheme(Control.ControlCollection controls)
        {
            // The owning container is reached through the first child's Parent and colored before
            // its children. With an empty collection it is skipped, but the joystick step below
            // still runs.
            if (controls.Count > 0)
            {
                var f = controls[0].Parent;
                ApplyColorToControl(f);
            }

            //apply to child controls
            setColorTheme(controls);

            // apply to special controls
            switch(_theme)
            {
                // Joystick colors follow the stored theme, not the collection passed in, so every
                // ApplyTheme call sets them, whichever form is being themed.
                case ColorScheme.Day:
                    {
                        MainView._dockJoystick.onScreenJoystickControl.BackColor = Color.FromArgb(204, 222, 233);
                        MainView._dockJoystick.onScreenJoystickControl.RayColor = Color.DarkGray;
                        break;
                    }
                case ColorScheme.Unchanged:
                    {
                        break;
                    }
                default:
                    {
                        // Reads the global DarkBackground, which is (43,43,43) after the night
                        // branch of SwitchColors has run.
                        MainView._dockJoystick.onScreenJoystickControl.BackColor = Colors.DarkBackground;
                        MainView._dockJoystick.onScreenJoystickControl.RayColor = Color.DarkGray;
                        break;
                    }
            }

        }

        /// <summary>
        /// Colors one control without descending into its children, because setColorTheme does the
        /// recursion. A DataGridView is always forced to a white background and black text, which
        /// overrides the theme colors just set.
        /// </summary>
        private void ApplyColorToControl(Control c )
        {
            // Controls whose Name contains isArmed_Label keep their own colors but still pass
            // through the type checks below.
            if(!c.Name.Contains("isArmed_Label"))
            {
                c.ForeColor = ForeColor;
                c.BackColor = BackColor;
            }

            // handle special controls
            if(c is DataGridView)
                {
                    (c as DataGridView).BackColor = Color.White;
                    (c as DataGridView).ForeColor = Color.Black;
                }


                // Day picks the _b variants of the plus and minus images and every other theme
                // value the plain ones, matching the map zoom buttons in SwitchIcons.
                if(c is Forms.CustomControls.CustomTextBox)
                {
                    (c as Forms.CustomControls.CustomTextBox).BTN_Decrease.BackgroundImage = _theme == ColorScheme.Day? Properties.Resources.minus_b : Properties.Resources.minus;
                    (c as Forms.CustomControls.CustomTextBox).BTN_Increase.BackgroundImage = _theme == ColorScheme.Day? Properties.Resources.plus_b : Properties.Resources.plus;
                }

                // Mission element rows get their move and menu button images by the same
                // Day-or-not rule.
                if(c is Forms.CustomControls.MissionElementEx)
                {
                    var item = c as Forms.CustomControls.MissionElementEx;
                    item.BTN_MoveUp.BackgroundImage = _theme == ColorScheme.Day? Properties.Resources.moveUp_b : Properties.Resources.moveUp;
                    item.BTN_MoveDown.BackgroundImage = _theme == ColorScheme.Day? Properties.Resources.moveDown_b : Properties.Resources.moveDown;
                    item.BTN_Menu.BackgroundImage = _theme == ColorScheme.Day? Properties.Resources.more_b : Properties.Resources.more;
                }
        }

        /// <summary>
        /// Works depth-first: each control is colored before its own Controls are visited, so a
        /// nested panel and all its descendants receive the same colors.
        /// </summary>
        private void setColorTheme(Control.ControlCollection childNodes)
        {
            foreach (Control c in childNodes) 
            {
                ApplyColorToControl(c);
                // do we have another collection to get into
                if(c.Controls.Count > 0)
                {
                    setColorTheme(c.Controls);
                }
            }
        }
    }
}
