// Stand-in for the Spine runtime (Spine.Unity).
using UnityEngine;

namespace Spine
{
    public class SkeletonData
    {
    }
}

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
        private SkeletonData skeletonData;

        /// <summary>
        /// This stub ignores _quiet, never fails and hands back one empty SkeletonData, while Spine
        /// reads the asset's data and can return null when that data is missing.
        /// </summary>
        public SkeletonData GetSkeletonData(bool _quiet) => skeletonData ??= new SkeletonData();
    }

    public class SkeletonAnimation : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;

        public SkeletonDataAsset SkeletonDataAsset => skeletonDataAsset;
    }
}
