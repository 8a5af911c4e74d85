global using Segmentation = SM.Segmentation;
