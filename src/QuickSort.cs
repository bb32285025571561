/*
 * Sorts a Node list in place by ascending distance when constructed, and GetSorted then returns
 * it. With modified false, it runs a quicksort that swaps a random pivot to the left end. With
 * modified true, lists under 11 items go to InsertionSort, and longer ones get a quicksort whose
 * median-of-three pivot sits at rightIndex - 1. Both quicksorts partition with two scanning
 * indexes, drop the pivot between the halves, and recurse on each side. Ranges of one or two items
 * end the recursion at once.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class QuickSort {

    private List<Node> comparisionArray;
    private bool modified;

    public QuickSort(List<Node> comparisionArray, bool modified) {
        this.comparisionArray = comparisionArray;
        this.modified = modified;
        if(modified) {
            if(comparisionArray.Count < 11) {
                InsertionSort sorted = new InsertionSort(comparisionArray, 0, comparisionArray.Count - 1);
                // These assignments set the constructor parameter rather than the field, but both
                // refer to the one list sorted in place, so GetSorted still sees the result.
                comparisionArray = sorted.GetSortedArray();
            } else {
                comparisionArray = ModifiedQuickSort(comparisionArray, 0, comparisionArray.Count - 1);
            }
        } else {
            // An empty list gives rightIndex -1 and a negative size, which returns at once.
            comparisionArray = InplaceQuickSort(comparisionArray, 0, comparisionArray.Count - 1);
        }
    }

    private List<Node> InplaceQuickSort(List<Node> sequence, int leftIndex, int rightIndex) {

        System.Random random = new System.Random();
        int size = rightIndex - leftIndex;
        if(size == 1) {
            if(sequence[leftIndex].distance > sequence[rightIndex].distance) {
                sequence = Swap(rightIndex, leftIndex, sequence);
            }
            return sequence;
        } else {
            if(size <= 1) {
                return sequence;
            }
        }


        // k lies in leftIndex to leftIndex + size - 2; for indexes 4 to 9, size is 5 and k is 4 to
        // 7. The pivot is moved to leftIndex so the scan covers leftIndex + 1 to rightIndex.
        int k = random.Next(size - 1) + leftIndex;
        Node pivot = sequence[k];
        sequence[k] = sequence[leftIndex];
        sequence[leftIndex] = pivot;

        int lower = leftIndex + 1;
        int higher = rightIndex;
        bool toSwapL = true;
        bool toSwapH = true;
        bool indexPassed = false;

        // lower stops at an item not smaller than the pivot and higher at one smaller than it;
        // when both have stopped they are swapped, and indexPassed ends the loop once the indexes
        // would meet.
        while(lower != higher && !indexPassed) {
            if(toSwapL) {
                if(sequence[lower].distance > pivot.distance) {
                    toSwapL = false;
                } else {
                    if(sequence[lower].distance == pivot.distance) {
                        toSwapL = false;
                    } else {
                        if(lower + 1 < higher) {
                            lower++;
                        } else {
                            indexPassed = true;
                        }
                    }
                }
            }
            if(toSwapH) {
                if(sequence[higher].distance < pivot.distance) {
                    toSwapH = false;
                } else {
                    if(higher - 1 > lower) {
                        higher--;
                    } else {
                        indexPassed = true;
                    }
                }
            }

            if(!toSwapL && !toSwapH) {
                sequence = Swap(lower, higher, sequence);
                toSwapL = true;
                toSwapH = true;
                if(lower + 1 < higher) {
                    lower++;
                } else {
                    indexPassed = true;
                }
                if(higher - 1 > lower) {
                    higher--;
                }
            }
        }
        int newPivot;
        // The pivot's slot comes from the items where the scan stopped: just left of lower if the
        // pivot is smaller than sequence[lower], at higher if larger than sequence[higher],
        // otherwise at lower.
        if(sequence[leftIndex].distance < sequence[lower].distance) {
            newPivot = lower - 1;
        } else {
            if(sequence[leftIndex].distance > sequence[higher].distance) {
                newPivot = higher;
            } else {
                newPivot = lower;
            }
        }
        sequence[leftIndex] = sequence[newPivot];
        sequence[newPivot] = pivot;

        sequence = InplaceQuickSort(sequence, leftIndex, newPivot - 1);
        sequence = InplaceQuickSort(sequence, newPivot + 1, rightIndex);
        return sequence;
    }

    private List<Node> Swap(int index1, int index2, List<Node> sequence) {
        Node storage = sequence[index1];
        sequence[index1] = sequence[index2];
        sequence[index2] = storage;

        return sequence;
    }

    private List<Node> ModifiedQuickSort(List<Node> sequence, int leftIndex, int rightIndex) {
        int size = rightIndex - leftIndex;
        if(size == 1) {
            if(sequence[leftIndex].distance > sequence[rightIndex].distance) {
                sequence = Swap(rightIndex, leftIndex, sequence);
            }
            return sequence;
        } else {
            if(size <= 1) {
                return sequence;
            }
        }

        // MidanOfThree leaves the ends on their correct sides and the median at rightIndex - 1, so
        // the scan only covers leftIndex to rightIndex - 2.
        sequence = MidanOfThree(leftIndex, rightIndex, sequence);
        Node pivot = sequence[rightIndex - 1];
        int lower = leftIndex;
        int higher = rightIndex - 2;
        bool toSwapL = true;
        bool toSwapH = true;
        bool indexPassed = false;
        while(lower != higher && !indexPassed) {
            if(toSwapL) {
                if(sequence[lower].distance > pivot.distance) {
                    toSwapL = false;
                } else {
                    if(sequence[lower].distance == pivot.distance) {
                        toSwapL = false;
                    } else {
                        if(lower + 1 < higher) {
                            lower++;
                        } else {
                            indexPassed = true;
                        }
                    }
                }
            }
            if(toSwapH) {
                if(sequence[higher].distance < pivot.distance) {
                    toSwapH = false;
                } else {
                    if(higher - 1 > lower) {
                        higher--;
                    } else {
                        indexPassed = true;
                    }
                }
            }
            if(!toSwapL && !toSwapH) {
                sequence = Swap(lower, higher, sequence);
                toSwapL = true;
                toSwapH = true;
                if(lower + 1 < higher) {
                    lower++;
                } else {
                    indexPassed = true;
                }
                if(higher - 1 > lower) {
                    higher--;
                }
            }
        }
        int pivotIndex;
        // The pivot is at rightIndex - 1, so it goes to lower if smaller than the item there, to
        // higher + 1 if larger than sequence[higher], otherwise to higher.
        if(sequence[rightIndex - 1].distance < sequence[lower].distance) {
            pivotIndex = lower;
        } else {
            if(sequence[rightIndex - 1].distance > sequence[higher].distance) {
                pivotIndex = higher + 1;
            } else {
                pivotIndex = higher;
            }
        }
        sequence[rightIndex - 1] = sequence[pivotIndex];
        sequence[pivotIndex] = pivot;
        sequence = ModifiedQuickSort(sequence, leftIndex, pivotIndex - 1);
        sequence = ModifiedQuickSort(sequence, pivotIndex + 1, rightIndex);
        return sequence;
    }

    /// <summary>
    /// With distances 9, 3, 5 at left, center and right, the first swap gives 3, 9, 5, the second
    /// does nothing, the third gives 3, 5, 9, and the median 5 then moves to rightIndex - 1.
    /// </summary>
    private List<Node> MidanOfThree(int leftIndex, int rightIndex, List<Node> sequence) {
        int centerIndex = (leftIndex + rightIndex) / 2;
        if(sequence[centerIndex].distance < sequence[leftIndex].distance) {
            sequence = Swap(leftIndex, centerIndex, sequence);
        }
        if(sequence[rightIndex].distance < sequence[leftIndex].distance) {
            sequence = Swap(leftIndex, rightIndex, sequence);
        }
        if(sequence[rightIndex].distance < sequence[centerIndex].distance) {
            sequence = Swap(centerIndex, rightIndex, sequence);
        }
        sequence = Swap(centerIndex, rightIndex - 1, sequence);

        return sequence;
    }

    /// <summary>
    /// Label naming which algorithm the constructor used.
    /// </summary>
    public string GetSortingType() {
        if(modified) {
            return "Modified Quick Sort";
        }
        return "Inplace Quick Sort";
    }

    public List<Node> GetSorted() {
        return comparisionArray;
    }
}
