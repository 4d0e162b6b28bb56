using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System;
