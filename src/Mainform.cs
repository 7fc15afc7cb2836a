/*
 * Runs an MDI image-processing workbench in which each opened or dropped file becomes a PicForm
 * child window. Each processing command reads the active child's bitmap and runs one routine from
 * the image libraries on it. It then shows the result in that child and passes a bitmap to the
 * child's history. All image access goes through ActiveMdiChildImage and AddToHistory, which
 * forward to whichever child is active, so undo and redo state lives in the child windows rather
 * than here. Mainform_MdiChildActivate switches several commands on or off depending on whether a
 * child exists. Three check-on-click toolbar buttons keep one selection mode in m_selectType, and
 * completed selections reported by children are kept in m_args.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

using NComputerVision.Image;
using NComputerVision.Contour;
using NComputerVision.DataStructures;
using NComputerVision.TestApp.Dialogs;
using NComputerVision.GraphicsLib;
using NComputerVision.Common;

namespace NComputerVision.TestApp
{
	/// <summary>
	/// Main MDI container; InitializeComponent sets IsMdiContainer and AllowDrop and wires every
	/// menu item, toolbar button and form event to the handlers below.
	/// </summary>
	public class Mainform : System.Windows.Forms.Form
	{
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem miOpen;
        private System.Windows.Forms.ToolStripMenuItem miSave;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        /// <summary>
        /// Parent of most processing commands; disabling it in Mainform_MdiChildActivate blocks its
        /// whole submenu, including entries that handler does not list, such as miMedian and the
        /// morphology items.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem miTransform;
        private System.Windows.Forms.ToolStripMenuItem miGrayScale;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem miUndo;
        private System.Windows.Forms.ToolStripMenuItem miRedo;
        private System.Windows.Forms.ToolStripMenuItem miHistogram;
        private System.Windows.Forms.ToolStripMenuItem miNormalize;
        private System.Windows.Forms.ToolStripMenuItem miSobel;
        private System.Windows.Forms.ToolStripMenuItem miPrewitt;
        private System.Windows.Forms.ToolStripMenuItem miGaussian;
        private System.Windows.Forms.ToolStripMenuItem miThreshold;
        private System.Windows.Forms.ToolStripMenuItem miAffineTrans;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem miConnectedComponents;
        private System.Windows.Forms.ToolStripMenuItem miFilter;
        private System.Windows.Forms.ToolStripMenuItem miSharpenEdges;
        private System.Windows.Forms.ToolStripMenuItem miSharpenMore;
        private System.Windows.Forms.ToolStripMenuItem miFourierTransform;
        private System.Windows.Forms.ToolStripMenuItem miMedian;
        private System.Windows.Forms.ToolStripMenuItem miMorphology;
        private System.Windows.Forms.ToolStripMenuItem miGrayValueDilation;
        private System.Windows.Forms.ToolStripMenuItem miGrayValueErosion;
        private System.Windows.Forms.ToolStripMenuItem miBinaryDilation;
        private System.Windows.Forms.ToolStripMenuItem miErosion;
        private System.Windows.Forms.ToolStripMenuItem miInverseBinary;
        private System.Windows.Forms.ToolStripMenuItem miKMean;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolboxToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem miSkeletonExtraction;
        private System.Windows.Forms.ToolStripMenuItem miBinaryOpen;
        private System.Windows.Forms.ToolStripMenuItem miBinaryClose;
        private System.Windows.Forms.ToolStripMenuItem miGrayValueOpen;
        private System.Windows.Forms.ToolStripMenuItem miGrayValueClose;
        private System.Windows.Forms.ToolStripMenuItem miSmoothing;
        private System.Windows.Forms.ToolStripMenuItem miFourier;
        private System.Windows.Forms.ToolStripMenuItem miEdgeExtraction;
        private System.Windows.Forms.ToolStripMenuItem intensityDistributionToolStripMenuItem;
        private System.Windows.Forms.MenuStrip mainMenu;
        private System.Windows.Forms.ToolStripMenuItem grayValueInverseToolStripMenuItem;
        /// <summary>
        /// Holds the three selection buttons; its visibility follows the View &gt; Toolbox check
        /// item.
        /// </summary>
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton btnCircleSelect;
        private System.Windows.Forms.ToolStripButton btnRectangleSelect;
        private System.Windows.Forms.ToolStripButton btnFreeFormSelect;
        private System.Windows.Forms.ToolStripMenuItem mirrorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem contourToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem momentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem computerVisionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fittingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lineToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem circleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem circleToolStripMenuItem1;
        /// <summary>
        /// Current selection mode, written only by the three toolbar click handlers; it is None
        /// whenever no selection button is checked.
        /// </summary>
        private SelectType m_selectType;
        /// <summary>
        /// Arguments of the most recent completed selection from any child window; each new
        /// selection replaces the previous one.
        /// </summary>
        private ISelectionCompletedArgs m_args;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // disposing is true when called through Dispose() rather than from a finalizer, and
            // only then are managed components released; base.Dispose runs in both cases.
            if( disposing )
            {
                // InitializeComponent never assigns components, so this guard keeps Dispose from
                // dereferencing null.
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Mainform));
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.miOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.miSave = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.miUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.miRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolboxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.miTransform = new System.Windows.Forms.ToolStripMenuItem();
            this.miGrayScale = new System.Windows.Forms.ToolStripMenuItem();
            this.miNormalize = new System.Windows.Forms.ToolStripMenuItem();
            this.miEdgeExtraction = new System.Windows.Forms.ToolStripMenuItem();
            this.miPrewitt = new System.Windows.Forms.ToolStripMenuItem();
            this.miSobel = new System.Windows.Forms.ToolStripMenuItem();
            this.miFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.miSharpenEdges = new System.Windows.Forms.ToolStripMenuItem();
            this.miSharpenMore = new System.Windows.Forms.ToolStripMenuItem();
            this.miSmoothing = new System.Windows.Forms.ToolStripMenuItem();
            this.miKMean = new System.Windows.Forms.ToolStripMenuItem();
            this.miGaussian = new System.Windows.Forms.ToolStripMenuItem();
            this.miMedian = new System.Windows.Forms.ToolStripMenuItem();
            this.miHistogram = new System.Windows.Forms.ToolStripMenuItem();
            this.intensityDistributionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.miMorphology = new System.Windows.Forms.ToolStripMenuItem();
            this.miGrayValueDilation = new System.Windows.Forms.ToolStripMenuItem();
            this.miGrayValueErosion = new System.Windows.Forms.ToolStripMenuItem();
            this.grayValueInverseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.miGrayValueOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.miGrayValueClose = new System.Windows.Forms.ToolStripMenuItem();
            this.miBinaryDilation = new System.Windows.Forms.ToolStripMenuItem();
            this.miErosion = new System.Windows.Forms.ToolStripMenuItem();
            this.miInverseBinary = new System.Windows.Forms.ToolStripMenuItem();
            this.miBinaryOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.miBinaryClose = new System.Windows.Forms.ToolStripMenuItem();
            this.miSkeletonExtraction = new System.Windows.Forms.ToolStripMenuItem();
            this.miThreshold = new System.Windows.Forms.ToolStripMenuItem();
            this.miAffineTrans = new System.Windows.Forms.ToolStripMenuItem();
            this.miConnectedComponents = new System.Windows.Forms.ToolStripMenuItem();
            this.miFourier = new System.Windows.Forms.ToolStripMenuItem();
            this.miFourierTransform = new System.Windows.Forms.ToolStripMenuItem();
            this.mirrorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contourToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.momentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.btnRectangleSelect = new System.Windows.Forms.ToolStripButton();
            this.btnCircleSelect = new System.Windows.Forms.ToolStripButton();
            this.btnFreeFormSelect = new System.Windows.Forms.ToolStripButton();
            this.computerVisionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fittingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.circleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.circleToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.lineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lineToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenu.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miOpen,
            this.miSave,
            this.toolStripMenuItem1,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // miOpen
            // 
            this.miOpen.Name = "miOpen";
            resources.ApplyResources(this.miOpen, "miOpen");
            this.miOpen.Click += new System.EventHandler(this.Open_MenuItem_Click);
            // 
            // miSave
            // 
            resources.ApplyResources(this.miSave, "miSave");
            this.miSave.Name = "miSave";
            this.miSave.Click += new System.EventHandler(this.Save_MenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.Exit_MenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miUndo,
            this.miRedo});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            resources.ApplyResources(this.editToolStripMenuItem, "editToolStripMenuItem");
            // 
            // miUndo
            // 
            resources.ApplyResources(this.miUndo, "miUndo");
            this.miUndo.Name = "miUndo";
            this.miUndo.Click += new System.EventHandler(this.Undo_MenuItem_Click);
            // 
            // miRedo
            // 
            resources.ApplyResources(this.miRedo, "miRedo");
            this.miRedo.Name = "miRedo";
            this.miRedo.Click += new System.EventHandler(this.Redo_MenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolboxToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            resources.ApplyResources(this.viewToolStripMenuItem, "viewToolStripMenuItem");
            // 
            // toolboxToolStripMenuItem
            // 
            this.toolboxToolStripMenuItem.CheckOnClick = true;
            this.toolboxToolStripMenuItem.Name = "toolboxToolStripMenuItem";
            resources.ApplyResources(this.toolboxToolStripMenuItem, "toolboxToolStripMenuItem");
            this.toolboxToolStripMenuItem.Click += new System.EventHandler(this.Toolbox_MenuItem_Click);
            // 
            // miTransform
            // 
            this.miTransform.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miGrayScale,
            this.miNormalize,
            this.miEdgeExtraction,
            this.miSmoothing,
            this.miHistogram,
            this.intensityDistributionToolStripMenuItem,
            this.miMorphology,
            this.miThreshold,
            this.miAffineTrans,
            this.miConnectedComponents,
            this.miFourier,
            this.mirrorToolStripMenuItem,
            this.contourToolStripMenuItem,
            this.momentToolStripMenuItem});
            this.miTransform.Name = "miTransform";
            resources.ApplyResources(this.miTransform, "miTransform");
            // 
            // miGrayScale
            // 
            this.miGrayScale.Name = "miGrayScale";
            resources.ApplyResources(this.miGrayScale, "miGrayScale");
            this.miGrayScale.Click += new System.EventHandler(this.GrayScale_MenuItem_Click);
            // 
            // miNormalize
            // 
            this.miNormalize.Name = "miNormalize";
            resources.ApplyResources(this.miNormalize, "miNormalize");
            this.miNormalize.Click += new System.EventHandler(this.Normalize_MenuItem_Click);
            // 
            // miEdgeExtraction
            // 
            this.miEdgeExtraction.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miPrewitt,
            this.miSobel,
            this.miFilter,
            this.miSharpenEdges,
            this.miSharpenMore});
            this.miEdgeExtraction.Name = "miEdgeExtraction";
            resources.ApplyResources(this.miEdgeExtraction, "miEdgeExtraction");
            // 
            // miPrewitt
            // 
            this.miPrewitt.Name = "miPrewitt";
            resources.ApplyResources(this.miPrewitt, "miPrewitt");
            this.miPrewitt.Click += new System.EventHandler(this.Prewitt_MenuItem_Click);
            // 
            // miSobel
            // 
            this.miSobel.Name = "miSobel";
            resources.ApplyResources(this.miSobel, "miSobel");
            this.miSobel.Click += new System.EventHandler(this.Sobel_MenuItem_Click);
            // 
            // miFilter
            // 
            this.miFilter.Name = "miFilter";
            resources.ApplyResources(this.miFilter, "miFilter");
            this.miFilter.Click += new System.EventHandler(this.Filter_MenuItem_Click);
            // 
            // miSharpenEdges
            // 
            this.miSharpenEdges.Name = "miSharpenEdges";
            resources.ApplyResources(this.miSharpenEdges, "miSharpenEdges");
            this.miSharpenEdges.Click += new System.EventHandler(this.SharpenEdges_MenuItem_Click);
            // 
            // miSharpenMore
            // 
            this.miSharpenMore.Name = "miSharpenMore";
            resources.ApplyResources(this.miSharpenMore, "miSharpenMore");
            this.miSharpenMore.Click += new System.EventHandler(this.SharpenMore_MenuItem_Click);
            // 
            // miSmoothing
            // 
            this.miSmoothing.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miKMean,
            this.miGaussian,
            this.miMedian});
            this.miSmoothing.Name = "miSmoothing";
            resources.ApplyResources(this.miSmoothing, "miSmoothing");
            // 
            // miKMean
            // 
            this.miKMean.Name = "miKMean";
            resources.ApplyResources(this.miKMean, "miKMean");
            this.miKMean.Click += new System.EventHandler(this.KMean_MenuItem_Click);
            // 
            // miGaussian
            // 
            this.miGaussian.Name = "miGaussian";
            resources.ApplyResources(this.miGaussian, "miGaussian");
            this.miGaussian.Click += new System.EventHandler(this.Gaussian_MenuItem_Click);
            // 
            // miMedian
            // 
            this.miMedian.Name = "miMedian";
            resources.ApplyResources(this.miMedian, "miMedian");
            this.miMedian.Click += new System.EventHandler(this.Median_MenuItem_Click);
            // 
            // miHistogram
            // 
            this.miHistogram.Name = "miHistogram";
            resources.ApplyResources(this.miHistogram, "miHistogram");
            this.miHistogram.Click += new System.EventHandler(this.Histogram_MenuItem_Click);
            // 
            // intensityDistributionToolStripMenuItem
            // 
            this.intensityDistributionToolStripMenuItem.Name = "intensityDistributionToolStripMenuItem";
            resources.ApplyResources(this.intensityDistributionToolStripMenuItem, "intensityDistributionToolStripMenuItem");
            this.intensityDistributionToolStripMenuItem.Click += new System.EventHandler(this.IntensityDistribution_MenuItem_Click);
            // 
            // miMorphology
            // 
            this.miMorphology.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miGrayValueDilation,
            this.miGrayValueErosion,
            this.grayValueInverseToolStripMenuItem,
            this.miGrayValueOpen,
            this.miGrayValueClose,
            this.miBinaryDilation,
            this.miErosion,
            this.miInverseBinary,
            this.miBinaryOpen,
            this.miBinaryClose,
            this.miSkeletonExtraction});
            this.miMorphology.Name = "miMorphology";
            resources.ApplyResources(this.miMorphology, "miMorphology");
            // 
            // miGrayValueDilation
            // 
            this.miGrayValueDilation.Name = "miGrayValueDilation";
            resources.ApplyResources(this.miGrayValueDilation, "miGrayValueDilation");
            this.miGrayValueDilation.Click += new System.EventHandler(this.GrayValueDilation_MenuItem_Click);
            // 
            // miGrayValueErosion
            // 
            this.miGrayValueErosion.Name = "miGrayValueErosion";
            resources.ApplyResources(this.miGrayValueErosion, "miGrayValueErosion");
            this.miGrayValueErosion.Click += new System.EventHandler(this.GrayValueErosion_MenuItem_Click);
            // 
            // grayValueInverseToolStripMenuItem
            // 
            this.grayValueInverseToolStripMenuItem.Name = "grayValueInverseToolStripMenuItem";
            resources.ApplyResources(this.grayValueInverseToolStripMenuItem, "grayValueInverseToolStripMenuItem");
            this.grayValueInverseToolStripMenuItem.Click += new System.EventHandler(this.GrayValueInverse_MenuItem_Click);
            // 
            // miGrayValueOpen
            // 
            this.miGrayValueOpen.Name = "miGrayValueOpen";
            resources.ApplyResources(this.miGrayValueOpen, "miGrayValueOpen");
            this.miGrayValueOpen.Click += new System.EventHandler(this.GrayValueOpen_MenuItem_Click);
            // 
            // miGrayValueClose
            // 
            this.miGrayValueClose.Name = "miGrayValueClose";
            resources.ApplyResources(this.miGrayValueClose, "miGrayValueClose");
            this.miGrayValueClose.Click += new System.EventHandler(this.GrayValueClose_MenuItem_Click);
            // 
            // miBinaryDilation
            // 
            this.miBinaryDilation.Name = "miBinaryDilation";
            resources.ApplyResources(this.miBinaryDilation, "miBinaryDilation");
            this.miBinaryDilation.Click += new System.EventHandler(this.Dilation_MenuItem_Click);
            // 
            // miErosion
            // 
            this.miErosion.Name = "miErosion";
            resources.ApplyResources(this.miErosion, "miErosion");
            this.miErosion.Click += new System.EventHandler(this.Erosion_MenuItem_Click);
            // 
            // miInverseBinary
            // 
            this.miInverseBinary.Name = "miInverseBinary";
            resources.ApplyResources(this.miInverseBinary, "miInverseBinary");
            this.miInverseBinary.Click += new System.EventHandler(this.Inverse_MenuItem_Click);
            // 
            // miBinaryOpen
            // 
            this.miBinaryOpen.Name = "miBinaryOpen";
            resources.ApplyResources(this.miBinaryOpen, "miBinaryOpen");
            this.miBinaryOpen.Click += new System.EventHandler(this.BinaryOpen_MenuItem_Click);
            // 
            // miBinaryClose
            // 
            this.miBinaryClose.Name = "miBinaryClose";
            resources.ApplyResources(this.miBinaryClose, "miBinaryClose");
            this.miBinaryClose.Click += new System.EventHandler(this.BinaryClose_MenuItem_Click);
            // 
            // miSkeletonExtraction
            // 
            this.miSkeletonExtraction.Name = "miSkeletonExtraction";
            resources.ApplyResources(this.miSkeletonExtraction, "miSkeletonExtraction");
            this.miSkeletonExtraction.Click += new System.EventHandler(this.SkeletonExtraction_MenuItem_Click);
            // 
            // miThreshold
            // 
            this.miThreshold.Name = "miThreshold";
            resources.ApplyResources(this.miThreshold, "miThreshold");
            this.miThreshold.Click += new System.EventHandler(this.Threshold_MenuItem_Click);
            // 
            // miAffineTrans
            // 
            this.miAffineTrans.Name = "miAffineTrans";
            resources.ApplyResources(this.miAffineTrans, "miAffineTrans");
            this.miAffineTrans.Click += new System.EventHandler(this.AffineTrans_MenuItem_Click);
            // 
            // miConnectedComponents
            // 
            this.miConnectedComponents.Name = "miConnectedComponents";
            resources.ApplyResources(this.miConnectedComponents, "miConnectedComponents");
            this.miConnectedComponents.Click += new System.EventHandler(this.ConnectedComponents_MenuItem_Click);
            // 
            // miFourier
            // 
            this.miFourier.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFourierTransform});
            this.miFourier.Name = "miFourier";
            resources.ApplyResources(this.miFourier, "miFourier");
            // 
            // miFourierTransform
            // 
            this.miFourierTransform.Name = "miFourierTransform";
            resources.ApplyResources(this.miFourierTransform, "miFourierTransform");
            this.miFourierTransform.Click += new System.EventHandler(this.FourierTransform_MenuItem_Click);
            // 
            // mirrorToolStripMenuItem
            // 
            this.mirrorToolStripMenuItem.Name = "mirrorToolStripMenuItem";
            resources.ApplyResources(this.mirrorToolStripMenuItem, "mirrorToolStripMenuItem");
            this.mirrorToolStripMenuItem.Click += new System.EventHandler(this.Mirror_MenuItem_Click);
            // 
            // contourToolStripMenuItem
            // 
            this.contourToolStripMenuItem.Name = "contourToolStripMenuItem";
            resources.ApplyResources(this.contourToolStripMenuItem, "contourToolStripMenuItem");
            this.contourToolStripMenuItem.Click += new System.EventHandler(this.contourToolStripMenuItem_Click);
            // 
            // momentToolStripMenuItem
            // 
            this.momentToolStripMenuItem.Name = "momentToolStripMenuItem";
            resources.ApplyResources(this.momentToolStripMenuItem, "momentToolStripMenuItem");
            this.momentToolStripMenuItem.Click += new System.EventHandler(this.GrayValueMoment_MenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.About_MenuItem_Click);
            // 
            // mainMenu
            // 
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.miTransform,
            this.computerVisionToolStripMenuItem,
            this.helpToolStripMenuItem});
            resources.ApplyResources(this.mainMenu, "mainMenu");
            this.mainMenu.Name = "mainMenu";
            // 
            // toolStrip
            // 
            this.toolStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnRectangleSelect,
            this.btnCircleSelect,
            this.btnFreeFormSelect});
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.Name = "toolStrip";
            // 
            // btnRectangleSelect
            // 
            this.btnRectangleSelect.CheckOnClick = true;
            this.btnRectangleSelect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btnRectangleSelect, "btnRectangleSelect");
            this.btnRectangleSelect.Name = "btnRectangleSelect";
            this.btnRectangleSelect.Click += new System.EventHandler(this.btnRectangleSelect_Click);
            // 
            // btnCircleSelect
            // 
            this.btnCircleSelect.CheckOnClick = true;
            this.btnCircleSelect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btnCircleSelect, "btnCircleSelect");
            this.btnCircleSelect.Name = "btnCircleSelect";
            this.btnCircleSelect.Click += new System.EventHandler(this.btnCircleSelect_Click);
            // 
            // btnFreeFormSelect
            // 
            this.btnFreeFormSelect.CheckOnClick = true;
            this.btnFreeFormSelect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btnFreeFormSelect, "btnFreeFormSelect");
            this.btnFreeFormSelect.Name = "btnFreeFormSelect";
            this.btnFreeFormSelect.Click += new System.EventHandler(this.btnFreeFormSelect_Click);
            // 
            // computerVisionToolStripMenuItem
            // 
            this.computerVisionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fittingToolStripMenuItem});
            this.computerVisionToolStripMenuItem.Name = "computerVisionToolStripMenuItem";
            resources.ApplyResources(this.computerVisionToolStripMenuItem, "computerVisionToolStripMenuItem");
            // 
            // fittingToolStripMenuItem
            // 
            this.fittingToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lineToolStripMenuItem,
            this.lineToolStripMenuItem1,
            this.circleToolStripMenuItem,
            this.circleToolStripMenuItem1});
            this.fittingToolStripMenuItem.Name = "fittingToolStripMenuItem";
            resources.ApplyResources(this.fittingToolStripMenuItem, "fittingToolStripMenuItem");
            // 
            // circleToolStripMenuItem
            // 
            this.circleToolStripMenuItem.Name = "circleToolStripMenuItem";
            resources.ApplyResources(this.circleToolStripMenuItem, "circleToolStripMenuItem");
            this.circleToolStripMenuItem.Click += new System.EventHandler(this.circleToolStripMenuItem_Click);
            // 
            // circleToolStripMenuItem1
            // 
            this.circleToolStripMenuItem1.Name = "circleToolStripMenuItem1";
            resources.ApplyResources(this.circleToolStripMenuItem1, "circleToolStripMenuItem1");
            this.circleToolStripMenuItem1.Click += new System.EventHandler(this.circleToolStripMenuItem1_Click);
            // 
            // lineToolStripMenuItem
            // 
            this.lineToolStripMenuItem.Name = "lineToolStripMenuItem";
            resources.ApplyResources(this.lineToolStripMenuItem, "lineToolStripMenuItem");
            this.lineToolStripMenuItem.Click += new System.EventHandler(this.lineToolStripMenuItem_Click);
            // 
            // lineToolStripMenuItem1
            // 
            this.lineToolStripMenuItem1.Name = "lineToolStripMenuItem1";
            resources.ApplyResources(this.lineToolStripMenuItem1, "lineToolStripMenuItem1");
            this.lineToolStripMenuItem1.Click += new System.EventHandler(this.lineToolStripMenuItem1_Click);
            // 
            // Mainform
            // 
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.mainMenu);
            this.IsMdiContainer = true;
            this.Name = "Mainform";
            this.Load += new System.EventHandler(this.Mainform_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Mainform_DragDrop);
            this.MdiChildActivate += new System.EventHandler(this.Mainform_MdiChildActivate);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Mainform_DragEnter);
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Designer container released in Dispose; nothing in this class fills it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

		public Mainform()
		{
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // No selection tool is active until the user checks one of the toolbar buttons.
            m_selectType = SelectType.None;
        }

        /// <summary>
        /// Read-only view of the selection mode; only the toolbar click handlers change it.
        /// </summary>
        public SelectType SelectType { get { return m_selectType; } }

        /// <summary>
        /// Opens the chosen file in a new child window through OpenImageFile; cancelling the dialog
        /// does nothing.
        /// </summary>
        private void Open_MenuItem_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                OpenImageFile(dlg.FileName);
            }            
        }

        /// <summary>
        /// Writes the active child's current bitmap to the chosen path.
        /// </summary>
        private void Save_MenuItem_Click(object sender, System.EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Image.Save with only a file name does not pick the encoding from the file
                // extension.
                this.ActiveMdiChildImage.Save(dlg.FileName);
            }
        }

        /// <summary>
        /// Application.Exit closes every open form, the child windows included.
        /// </summary>
        private void Exit_MenuItem_Click(object sender, System.EventArgs e)
        {
            Application.Exit();
        }

        //Transformieren des Bildes in Grauwerte
        private void GrayScale_MenuItem_Click(object sender, System.EventArgs e)
        {
            Bitmap bmp = this.ActiveMdiChildImage;            
            // The clone, not the displayed bitmap, is both the input to GrayScale and the bitmap
            // passed to AddToHistory. History therefore gets this copy rather than the converted
            // result that most other handlers record.
            Bitmap bmpOrig = (Bitmap)bmp.Clone();
            this.ActiveMdiChildImage = GrayScaleProcessor.GrayScale(bmpOrig);
            this.AddToHistory(bmpOrig);
        }

        private void Normalize_MenuItem_Click(object sender, EventArgs e)
        {
            NormalizeDlg dlg = new NormalizeDlg();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                Bitmap image = this.ActiveMdiChildImage;
                Bitmap bmp;
                // Robust mode passes the dialog's Pl and Pu values to RobustNormalize; the plain
                // Normalize call takes no parameters.
                if (!dlg.Robust)
                {
                    bmp = GrayScaleProcessor.Normalize(image);
                }
                else
                {
                    bmp = GrayScaleProcessor.RobustNormalize(image, dlg.Pl, dlg.Pu);
                }
                this.ActiveMdiChildImage = bmp;
                this.AddToHistory(bmp);
            }
        }

        /// <summary>
        /// Performs analysis only. It computes the histogram, the cumulative histogram and the
        /// gray-value feature set of the active image and shows them in a modal dialog; the image
        /// and its history are left unchanged.
        /// </summary>
        private void Histogram_MenuItem_Click(object sender, EventArgs e)
        {
            Bitmap bmp = this.ActiveMdiChildImage;
            double[] histogram = GrayScaleProcessor.Histogram(bmp);
            double[] cumulativeHistogram = GrayScaleProcessor.CumulativeHistogram(bmp);
            GrayValueFeatures features;
            GrayScaleProcessor.RetrieveFeatureSet(bmp, out features);
            HistDlg dlg = new HistDlg();
            dlg.Histogram = histogram;
            dlg.CumulativeHistogram = cumulativeHistogram;
            dlg.FeatureSet = features;
            dlg.ShowDialog();
        }

        private void KMean_MenuItem_Click(object sender, EventArgs e)
        {
            K_MeanDlg dlg = new K_MeanDlg();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                Bitmap image = this.ActiveMdiChildImage;
                Bitmap bmp;
                // The dialog's Color flag chooses the RGB or the gray-scale implementation, and
                // both receive the same K from the dialog.
                if (dlg.Color)
                {
                    bmp = RgbProcessor.K_Mean(image, dlg.K);
                }
                else
                {
                    bmp = GrayScaleProcessor.K_Mean(image, dlg.K);
                }
                this.ActiveMdiChildImage = bmp;
                this.AddToHistory(bmp);
            }
        }

        private void Gaussian_MenuItem_Click(object sender, EventArgs e)
        {
            GaussianDlg dlg = new GaussianDlg();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                Bitmap image = this.ActiveMdiChildImage;
                Bitmap bmp;
                // As with K-means, Color picks the RGB or gray-scale routine, and either one gets
                // the dialog's Sigma.
                if (dlg.Color)
                {
                    bmp = RgbProcessor.Gaussian(image, dlg.Sigma);
                }
                else
                {
                    bmp = GrayScaleProcessor.Gaussian(image, dlg.Sigma);
                }
                this.ActiveMdiChildImage = bmp;
                this.AddToHistory(bmp);
            }
        }

        private void Median_MenuItem_Click(object sender, EventArgs e)
        {
            Bitmap image = this.ActiveMdiChildImage;            
            // Runs without a dialog, always using the RGB processor with the fixed second argument
            // 5.
            Bitmap bmp = RgbProcessor.Median(image, 5);
            this.ActiveMdiChildImage = bmp;
            this.AddToHistory(bmp);
        }

        private void Prewitt_MenuItem_Click(object sender, EventArgs e)
        {
            Bitmap image = this.ActiveMdiChildImage;            
            Bitmap bmp = GrayScaleProcessor.Prewitt(image);
            this.ActiveMdiChildImage = bmp;
            this.AddToHistory(bmp);
        }

        private void Sobel_MenuItem_Click(object sender, EventArgs e)
        {
            Bitmap image = this.ActiveMdiChildImage;            
            Bitmap bmp = GrayScaleProcessor.Sobel(image);
            this.ActiveMdiChildImage = bmp;
            this.AddToHistory(bmp);
        }

        private void Threshold_MenuItem_Click(object sender, EventArgs e)
        {
            ThresholdDlg dlg = new ThresholdDlg();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                Bitmap bmp = this.ActiveMdiChildImage;
                Bitmap bmpCopy = (Bitmap)bmp.Clone();
                // Both modes can be selected together. The simple threshold then runs first, and
                // the dynamic one works on its output because bmpCopy is reassigned. If neither is
                // chosen, the unchanged clone is still shown and recorded.
                if (dlg.Simple)
                {
                    bmpCopy = GrayScaleProcessor.ThresholdSimple(bmpCopy, dlg.Gmin, dlg.Gmax);
                }
                if (dlg.Dynamic)
                {
                    bmpCopy = GrayScaleProcessor.ThresholdDynamic(bmpCopy, dlg.Gdiff, dlg.K);
                }
                this.ActiveMdiChildImage = bmpCopy;
                this.AddToHistory(bmpCopy);
            }
        }

        private void AffineTrans_MenuItem_Click(object sender, EventArgs e)
        {
            AffineTransDlg dlg = new AffineTransDlg();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Returning when no transformation is ticked keeps bmp from reaching AddToHistory
                // while still null.
                if (!dlg.Translate && !dlg.ScaleTrans && !dlg.Rotate && !dlg.Skew)
                    return;
                Bitmap image = this.ActiveMdiChildImage;
                Bitmap bmp = null;
                if (dlg.Translate)
                {
                    bmp = RgbAffineTransformation.Translate(image, dlg.Tr, dlg.Tc);
                    this.ActiveMdiChildImage = bmp;
                }
                if (dlg.ScaleTrans)
                {
                    bmp = RgbAffineTransformation.Scale(image, dlg.Sr, dlg.Sc);
                    this.ActiveMdiChildImage = bmp;
                }
                if (dlg.Rotate)
                {
                    bmp = RgbAffineTransformation.Rotate(image, dlg.Alpha, dlg.RotateBI);
                    this.ActiveMdiChildImage = bmp;
                }
                if (dlg.Skew)
                {
                    bmp = RgbAffineTransformation.Skew(image, dlg.Theta, dlg.SkewBI);
                    this.ActiveMdiChildImage = bmp;
                }
                this.AddToHistory(bmp);
            }
        }

        private void ConnectedComponents_MenuItem_Click(object sender, EventArgs e)
        {
            Bitmap bmp = this.ActiveMdiChildImage;
            // ConnectedComponents is built around the active bitmap, and Caculate returns the
            // bitmap that replaces the display.
            ConnectedComponents comp = new ConnectedComponents(bmp);
            Bitmap orig = comp.Caculate();
            this.ActiveMdiChildImage = orig;
            this.AddToHistory(orig);
        }

        private void Filter_MenuItem_Click(object sender, EventArgs e)
        {
            FilterOptionsDlg dlg = new FilterOptionsDlg();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                Bitmap bmp = this.ActiveMdiChildImage;
                // The filter kind picked in the dialog goes to Filter unchanged; cancelling leaves
                // the image as it is.
                Bitmap bmpFiltered = GrayScaleProcessor.Filter(bmp, dlg.FilterType);
                this.ActiveMdiChildImage = bmpFiltered;
                this.AddToHistory(bmpFiltered);
            }
        }

        private void SharpenEdges_MenuItem_Click(object sender, EventArgs e)
        {
            Bitmap bmp = this.ActiveMdiChildImage;
            // Edge sharpening uses the RGB processor, while SharpenMore below uses the gray-scale
            // one.
            Bitmap bmpFiltered = RgbProcessor.SharpenEdges(bmp);
            this.ActiveMdiChildImage = bmpFiltered;
            this.AddToHistory(bmpFiltered);
        }

        private void SharpenMore_MenuItem_Click(object sender, EventArgs e)
        {
            Bitmap bmp = this.ActiveMdiChildImage;
            Bitmap bmpFiltered = GrayScaleProcessor.SharpenMore(bmp);
            this.ActiveMdiChildImage = bmpFiltered;
            this.AddToHistory(bmpFiltered);
        }

        private void FourierTransform_MenuItem_Click(object sender, EventArgs e)
        {
            Bitmap bmp = this.ActiveMdiChildImage;
            // Whatever bitmap FourierTransform returns replaces the displayed image and is
            // recorded like any other result.
            Bitmap bmpFiltered = GrayScaleProcessor.FourierTransform(bmp);
            this.ActiveMdiChildImage = bmpFiltered;
            this.AddToHistory(bmpFiltered);
        }

        private void GrayValueDilation_MenuItem_Click(object sender, EventArgs e)
        {
            Bitmap bmp = this.ActiveMdiChildImage;
            // The gray-value dilation and erosion commands call RgbProcessor, while the binary
            // morphology commands further down call GrayScaleProcessor.
            Bitmap bmpDilated = RgbProcessor.Dilation(bmp);
            this.ActiveMdiChildImage = bmpDilated;
            this.AddToHistory(bmpDilated);
        }

        private void GrayValueErosion_MenuItem_Click(object sender, EventArgs e)
        {
            Bitmap bmp = this.ActiveMdiChildImage;
            Bitmap bmpDilated = RgbProcessor.Erosion(bmp);
            this.ActiveMdiChildImage = bmpDilated;
            this.AddToHistory(bmpDilated);
        }

        private void GrayValueInverse_MenuItem_Click(object sender, EventArgs e)
        {
            Bitmap bmp = this.ActiveMdiChildImage;
            // Gray-value inversion, distinct from the binary Inverse command wired to
            // miInverseBinary.
            Bitmap bmpInverse = GrayScaleProcessor.GrayValueInverse(bmp);
            this.ActiveMdiChildImage = bmpInverse;
            this.AddToHistory(bmpInverse);
        }

        private void GrayValueOpen_MenuItem_Click(object sender, EventArgs e)
        {
            Bitmap bmp = this.ActiveMdiChildImage;
            Bitmap bmpFiltered = GrayScaleProcessor.GrayValueOpen(bmp);
            this.ActiveMdiChildImage = bmpFiltered;
            this.AddToHistory(bmpFiltered);
        }

        private void GrayValueClose_MenuItem_Click(object sender, EventArgs e)
        {
            Bitmap bmp = this.ActiveMdiChildImage;
            Bitmap bmpFiltered = GrayScaleProcessor.GrayValueClose(bmp);
            this.ActiveMdiChildImage = bmpFiltered;
            this.AddToHistory(bmpFiltered);
        }

        private void Dilation_MenuItem_Click(object sender, EventArgs e)
        {
            Bitmap bmp = this.ActiveMdiChildImage;
            // Handler for the binary dilation menu entry; it uses GrayScaleProcessor.Dilation,
            // unlike the gray-value variant above.
            Bitmap bmpDilated = GrayScaleProcessor.Dilation(bmp);
            this.ActiveMdiChildImage = bmpDilated;
            this.AddToHistory(bmpDilated);
        }

        private void Erosion_MenuItem_Click(object sender, EventArgs e)
        {
            Bitmap bmp = this.ActiveMdiChildImage;
            Bitmap bmpDilated = GrayScaleProcessor.Erosion(bmp);
            this.ActiveMdiChildImage = bmpDilated;
            this.AddToHistory(bmpDilated);
        }

        private void Inverse_MenuItem_Click(object sender, EventArgs e)
        {
            Bitmap bmp = this.ActiveMdiChildImage;
            // Handler for the binary inverse entry.
            Bitmap bmpDilated = GrayScaleProcessor.Inverse(bmp);
            this.ActiveMdiChildImage = bmpDilated;
            this.AddToHistory(bmpDilated);
        }

        private void SkeletonExtraction_MenuItem_Click(object sender, EventArgs e)
        {
            Bitmap bmp = this.ActiveMdiChildImage;
            // The skeleton result replaces the image like the other morphology commands.
            Bitmap bmpSkeleton = GrayScaleProcessor.ExtractSkeleton(bmp);
            this.ActiveMdiChildImage = bmpSkeleton;
            this.AddToHistory(bmpSkeleton);
        }

        private void BinaryOpen_MenuItem_Click(object sender, EventArgs e)
        {
            Bitmap bmp = this.ActiveMdiChildImage;
            Bitmap bmpFiltered = GrayScaleProcessor.BinaryOpen(bmp);
            this.ActiveMdiChildImage = bmpFiltered;
            this.AddToHistory(bmpFiltered);
        }

        private void BinaryClose_MenuItem_Click(object sender, EventArgs e)
        {
            Bitmap bmp = this.ActiveMdiChildImage;
            Bitmap bmpFiltered = GrayScaleProcessor.BinaryClose(bmp);
            this.ActiveMdiChildImage = bmpFiltered;
            this.AddToHistory(bmpFiltered);
        }

        private void GrayValueMoment_MenuItem_Click(object sender, EventArgs e)
        {
            Bitmap bmp = this.ActiveMdiChildImage;
            // As in GrayScale, the processor works on a clone. Here bmpOrig is reassigned to the
            // returned bitmap, so the result rather than the clone is shown and recorded.
            Bitmap bmpOrig = (Bitmap)bmp.Clone();
            bmpOrig = GrayScaleProcessor.GrayValueMoment(bmpOrig);
            this.ActiveMdiChildImage = bmpOrig;
            this.AddToHistory(bmpOrig);
        }

        private void IntensityDistribution_MenuItem_Click(object sender, EventArgs e)
        {
            Bitmap bmp = this.ActiveMdiChildImage;
            int[][] data;
            int width, height;
            // Bitmap2Mat fills data with the pixel matrix the dialog shows alongside the x and y
            // distributions from IntensityDist. Nothing is changed or recorded.
            ImageConvert.Bitmap2Mat(bmp, out data, out width, out height);
            double[] xArray, yArray;
            GrayScaleProcessor.IntensityDist(bmp, out xArray, out yArray);
            IntensityDistDlg dlg = new IntensityDistDlg();
            dlg.IntensityDistX = xArray;
            dlg.IntensityDistY = yArray;
            dlg.Matrix = data;
            dlg.ShowDialog();
        }

        private void Mirror_MenuItem_Click(object sender, EventArgs e)
        {
            Bitmap bmp = this.ActiveMdiChildImage;
            // Mirroring uses the gray-scale affine routine, not the RGB one used by the
            // affine-transformation dialog.
            Bitmap bmpSkeleton = GrayScaleAffineTransformation.Mirror(bmp);
            this.ActiveMdiChildImage = bmpSkeleton;            
            this.AddToHistory(bmpSkeleton);
        }

        private void Undo_MenuItem_Click(object sender, EventArgs e)
        {
            // Casting a null ActiveMdiChild yields null, so with no child window the check below
            // makes Undo a no-op.
            PicForm pForm = (PicForm)this.ActiveMdiChild;
            if (null != pForm)
            {
                pForm.Undo();
            }            
        }

        private void Redo_MenuItem_Click(object sender, EventArgs e)
        {
            // Redo mirrors Undo: it is forwarded to the active child and skipped when none exists.
            PicForm pForm = (PicForm)this.ActiveMdiChild;
            if (null != pForm)
            {
                pForm.Redo();
            }                        
        }

        /// <summary>
        /// Runs whenever the active child changes and, through the Disposed hook in OpenImageFile,
        /// after a child goes away. Each listed item is enabled exactly when some child is active,
        /// so closing the last window greys them out.
        /// </summary>
        private void Mainform_MdiChildActivate(object sender, EventArgs e)
        {
            this.miAffineTrans.Enabled = (null != this.ActiveMdiChild);
            this.miConnectedComponents.Enabled = (null != this.ActiveMdiChild);
            this.miFilter.Enabled = (null != this.ActiveMdiChild);
            this.miGaussian.Enabled = (null != this.ActiveMdiChild);
            this.miGrayScale.Enabled = (null != this.ActiveMdiChild);
            this.miHistogram.Enabled = (null != this.ActiveMdiChild);
            this.miKMean.Enabled = (null != this.ActiveMdiChild);
            this.miNormalize.Enabled = (null != this.ActiveMdiChild);
            this.miPrewitt.Enabled = (null != this.ActiveMdiChild);
            this.miRedo.Enabled = (null != this.ActiveMdiChild);
            this.miSave.Enabled = (null != this.ActiveMdiChild);
            this.miSharpenEdges.Enabled = (null != this.ActiveMdiChild);
            this.miSharpenMore.Enabled = (null != this.ActiveMdiChild);
            this.miSobel.Enabled = (null != this.ActiveMdiChild);
            this.miTransform.Enabled = (null != this.ActiveMdiChild);
            this.miThreshold.Enabled = (null != this.ActiveMdiChild);
            this.miUndo.Enabled = (null != this.ActiveMdiChild);
        }

        private void About_MenuItem_Click(object sender, EventArgs e)
        {
            // Shows the help dialog modally; nothing is read back from it.
            HelpDlg dlg = new HelpDlg();
            dlg.ShowDialog();
        }
		
        /// <summary>
        /// Forwards the bitmap to the active child's history and silently does nothing when no
        /// child is active.
        /// </summary>
        private void AddToHistory(System.Drawing.Bitmap newBmp)
        {
            PicForm pForm = (PicForm)this.ActiveMdiChild;
            if (null != pForm)
            {
                pForm.AddToHistory(newBmp);
            }            
        }

        /// <summary>
        /// Gives the handlers a single way to reach the active child's image. The getter returns
        /// null without an active child, and the setter then does nothing. Every processing handler
        /// sets this before calling AddToHistory.
        /// </summary>
        public Bitmap ActiveMdiChildImage
        {
            set
            {
                PicForm pForm = (PicForm)this.ActiveMdiChild;
                if (null != pForm)
                {
                    pForm.Image = value;
                }
            }
            get
            {
                PicForm pForm = (PicForm)this.ActiveMdiChild;
                if (null == pForm)
                {
                    return null;
                }
                return pForm.Image;                
            }
        }

        private void Mainform_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// CheckOnClick flips Checked before Click is raised, so Checked here is already the new
        /// state. For example, with Rectangle checked, clicking Circle checks Circle, sets
        /// EllipseSelect and clears Rectangle. Clicking Circle again unchecks it; the first test
        /// then leaves the type alone, and the last test resets it to None.
        /// </summary>
        private void btnRectangleSelect_Click(object sender, EventArgs e)
        {
            if (btnRectangleSelect.Checked) m_selectType = SelectType.RectangleSelect;
            btnCircleSelect.Checked = false;
            btnFreeFormSelect.Checked = false;
            if ((!btnRectangleSelect.Checked ) && (!btnCircleSelect.Checked) && (!btnFreeFormSelect.Checked)) m_selectType = SelectType.None;
        }

        private void btnCircleSelect_Click(object sender, EventArgs e)
        {
            // Same pattern as the rectangle button: it claims the mode when checked, clears the
            // other two buttons and falls back to None if nothing is checked.
            if (btnCircleSelect.Checked) m_selectType = SelectType.EllipseSelect;
            btnRectangleSelect.Checked = false;
            btnFreeFormSelect.Checked = false;
            if ((!btnRectangleSelect.Checked) && (!btnCircleSelect.Checked) && (!btnFreeFormSelect.Checked)) m_selectType = SelectType.None;
        }

        private void btnFreeFormSelect_Click(object sender, EventArgs e)
        {
            // Same pattern for free-form selection, keeping at most one of the three buttons
            // checked.
            if (btnFreeFormSelect.Checked) m_selectType = SelectType.FreeFormSelect;
            btnRectangleSelect.Checked = false;
            btnCircleSelect.Checked = false;
            if ((!btnRectangleSelect.Checked) && (!btnCircleSelect.Checked) && (!btnFreeFormSelect.Checked)) m_selectType = SelectType.None;
        }

        /// <summary>
        /// Receives each child's SelectionCompleted event, subscribed in OpenImageFile. It keeps
        /// only the latest arguments, and the form parameter is not stored.
        /// </summary>
        public void HandleSelectionComplete(PicForm form, ISelectionCompletedArgs e)
        {
            m_args = e;
        }

        private void Toolbox_MenuItem_Click(object sender, EventArgs e)
        {
            // CheckOnClick has already toggled the menu item, so the toolbar's visibility follows
            // its new checked state.
            this.toolStrip.Visible = this.toolboxToolStripMenuItem.Checked;
        }

        private void contourToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Bitmap bmp = ActiveMdiChildImage;
            // The contour is drawn on a clone; the displayed bitmap is only read, by Bitmap2Mat.
            Bitmap bmpCopy = (Bitmap) bmp.Clone();
            int[][] data;
            int width, height;            
            ImageConvert.Bitmap2Mat(bmp, out data, out width, out height);
            Snakes contour = new Snakes(data);
            // The starting contour is set up first, then the Alpha and Beta weights, and
            // GreedyOptimize runs last. Contour is read only after optimisation has finished.
            contour.InitializeRectangle(100);
            contour.Alpha = 1;
            contour.Beta = 1;
            contour.GreedyOptimize();
            SubpixelContour subContour = contour.Contour;
            // The subpixel contour is drawn into the clone, which then replaces the image and is
            // recorded.
            Drawing.DrawContour(bmpCopy, subContour);            
            ActiveMdiChildImage = bmpCopy;
            AddToHistory(bmpCopy);            
        }

        private void Mainform_DragDrop(object sender, DragEventArgs e)
        {
            // FileDrop data is an array of paths, and each path gets its own child window, so
            // dropping three files opens three windows.
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
            foreach (string file in files)
            {
                OpenImageFile(file);
            }                
        }

        private void OpenImageFile(string file)
        {
            // Each child is wired before it is shown. Selections flow back into m_args through
            // HandleSelectionComplete, and the Disposed hook refreshes the menu state unless the
            // main form is itself being disposed.
            PicForm form = new PicForm(this);
            form.SelectionCompleted += new SelectionCompletedHandler(this.HandleSelectionComplete);
            // Mono raises no MdiChildActivate when the last child closes.
            form.Disposed += delegate { if (!this.Disposing) Mainform_MdiChildActivate(this, EventArgs.Empty); };
            // The window is shown first and the file is loaded into it afterwards.
            form.Show();
            form.LoadImage(file); 
        }

        private void Mainform_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops get the Copy effect; any other data keeps the default None, so the
            // drop is refused and DragDrop does not fire.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
        }

        private void lineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // First Line entry; it uses Hough_FitLine, while the second Line entry uses
            // Hough_FitLine_2.
            HoughTransform(HoughTransformType.Line);
        }

        /// <summary>
        /// Shared by the four fitting commands, with type choosing the detector. Cancelling
        /// HoughDlg does nothing. Otherwise every case builds its detector from the pixel matrix,
        /// accumulates, extracts shapes and draws them on a clone, which then replaces the image
        /// and goes to history.
        /// </summary>
        private void HoughTransform(HoughTransformType type)
        {
            HoughDlg dlg = new HoughDlg();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                Bitmap bmp = ActiveMdiChildImage;
                Bitmap bmpCopy = (Bitmap)bmp.Clone();
                int[][] data;
                int width, height;
                ImageConvert.Bitmap2Mat(bmp, out data, out width, out height);
                List<LineSegment> lines;
                List<Circle> circles;
                switch (type)
                {
                    case HoughTransformType.Line:
                        Hough_FitLine houghLine = new Hough_FitLine(data);
                        houghLine.AccumulateLines();
                        lines = houghLine.FindLines();
                        Drawing.DrawLines(bmpCopy, lines);
                        break;
                    case HoughTransformType.Line2:
                        Hough_FitLine_2 houghLine2 = new Hough_FitLine_2(data);
                        houghLine2.AccumulateLines();
                        lines = houghLine2.FindLines();
                        Drawing.DrawLines(bmpCopy, lines);
                        break;
                    case HoughTransformType.Circle:
                        Hough_FitCircle houghCircle = new Hough_FitCircle(data);
                        // DetectionNumber is set before accumulation; it is the only dialog value
                        // any of the four cases uses.
                        houghCircle.DetectionNumber = dlg.DetectionNumber;
                        houghCircle.AccumulateCircles();
                        circles = houghCircle.FindCircles();
                        Drawing.DrawCircles(bmpCopy, circles);
                        break;
                    case HoughTransformType.Circle2:
                        Hough_FitCircle_2 houghCircle2 = new Hough_FitCircle_2(data);
                        houghCircle2.AccumulateCircles();
                        circles = houghCircle2.FindCircles();
                        Drawing.DrawCircles(bmpCopy, circles);
                        break;
                }
                ActiveMdiChildImage = bmpCopy;
                AddToHistory(bmpCopy);
            }
        }

        private void lineToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Second Line entry, which runs Hough_FitLine_2.
            HoughTransform(HoughTransformType.Line2);
        }

        private void circleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // First Circle entry, which runs Hough_FitCircle with the dialog's detection number.
            HoughTransform(HoughTransformType.Circle);
        }

        private void circleToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Second Circle entry, which runs Hough_FitCircle_2 without reading any dialog value.
            HoughTransform(HoughTransformType.Circle2);
        }
    }
}
