// The segmentation API (SM.Segmentation) as some first-commit Arena files name it from inside BRITEVEX namespaces:
// Segmentation.API.IFeatureProvider (OpenCollectGiftsUserAction, OpenSendGiftsUserAction). No BRITEVEX.Segmentation
// namespace stands in the first commit; the name means SM.Segmentation.
global using Segmentation = SM.Segmentation;
