/*
 * Sorts a range of a Node list in place by ascending distance; the sorting runs in the
 * constructor, and GetSortedArray returns the same list that was passed in.
 */
using UnityEngine;
using System.Collections.Generic;

public class InsertionSort {

    private List<Node> comparisionArray;

    public InsertionSort(List<Node> comparisionArray, int leftIndex, int rightIndex) {
        this.comparisionArray = comparisionArray;
        Sort(comparisionArray, leftIndex, rightIndex);
    }

    private void Sort(List<Node> sequence, int leftIndex, int rightIndex) {
        // i steps back along with the moving element, so the outer loop resumes past where it
        // stopped. The strict less-than keeps equal distances in their original order.
        for(int i = leftIndex + 1; i < rightIndex + 1; i++) {
            while(i > leftIndex) {
                if(sequence[i].distance < sequence[i - 1].distance) {
                    sequence = Swap(i, i - 1, sequence);
                    i--;
                } else {
                    break;
                }
            }
        }

    }

    private List<Node> Swap(int index1, int index2, List<Node> sequence) {
        Node storage = sequence[index1];
        sequence[index1] = sequence[index2];
        sequence[index2] = storage;

        return sequence;
    }

    public List<Node> GetSortedArray() {
        return comparisionArray;
    }
}
