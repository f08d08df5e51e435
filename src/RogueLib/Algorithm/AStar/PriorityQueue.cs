/*
 * Implements a binary min-heap stored in a List: Push sifts a new item up, Pop moves the last item
 * to the root and sifts it down, and Update (also run by the index setter) moves a changed element
 * up or down. Order comes from the IComparer given to the constructor. ComparePFNode orders
 * PathFinderNode values by S ascending, so the node with the lowest S is popped first. An index
 * returned by Push stays valid only until the next Push, Pop or Update moves elements.
 */
using System.Collections.Generic;

namespace RogueLib.Algorithm.AStar {
	/// <summary>
	/// 優先度付きキュー
	/// </summary>
	/// <typeparam name="T">value type</typeparam>
	internal class PriorityQueue<T>
	{
		private List<T> InnerList = new List<T>();
		private IComparer<T> mComparer;
		
		public PriorityQueue()
		{
			InnerList = new List<T>();
			mComparer = Comparer<T>.Default;
		}
	 
		public PriorityQueue(IComparer<T> comparer)
		{
			mComparer = comparer;
		}
	 
		public PriorityQueue(IComparer<T> comparer, int capacity)
		{
			mComparer = comparer;
			// Pre-sizing the list avoids reallocating while the heap grows up to this size.
			InnerList.Capacity = capacity;
		}

		//index 指定による要素へのアクセスを提供
		public T this[int index]
		{
			get { return InnerList[index]; }
			
			set { InnerList[index] = value;
                  // Calling Update after the write moves the replaced value up or down so the heap
                  // order still holds.
                  Update(index); }
		}
		//プロパティCountの実装　
		public int Count
		{
			get { return InnerList.Count; }
		}
		//Countを0にする
		public void Clear()
		{
			InnerList.Clear();
		}

	 
		//要素の追加
		//２分ヒープ繰り上げ
		public int Push(T item)
		{
			//追加した要素のindexを代入
			int p = InnerList.Count;
			//リストに追加 O(1)
			InnerList.Add(item);//リストの定数時間追加によってO(1)
			
			
			for (; ; )//Push終了までループ
			{
				//先頭に到達したか確認
				if (p == 0)
					break;//先頭ならbreak
	 
				
				// Integer division maps both children of a node to it, e.g. indices 3 and 4 both
				// give parent 1.
				int p2 = (p - 1) / 2;//親の要素のindex	
				//比較
				if (mComparer.Compare(InnerList[p], InnerList[p2]) < 0)
				{//O(logN)
					//入れ替え
					T temp = InnerList[p];
					InnerList[p] = InnerList[p2];
					InnerList[p2] = temp;
					p = p2;//p2を新しくp(検索elementのkeyとして)
				}
				//入れ替えの必要がなくなったらbreak
				else
					break;
			}
			
			//追加したindexを返却　
			return p;
		}
	 
		
		//PriorityQueueから取り出し
		//２分ヒープ繰り下げ
		public T Pop()
		{
			//先端の取り出し（繰り上げの先頭は最小値）
			int p = 0, p1, p2, pn;
			// Pop needs a non-empty queue; on an empty list this read throws, unlike Peek.
			T ret = InnerList[0];
			//リストの先頭から最後の項目持ってくる
			InnerList[0] = InnerList[InnerList.Count - 1];
			//最後の項目をリストの最後から削除
			InnerList.RemoveAt(InnerList.Count - 1);
			
			for (; ; )
			{
				
				// Each pass picks the smallest of p and its two children. Only a strictly greater
				// parent moves, so ties leave the element where it is.
				pn = p; //pnを元のindexを格納し一番小さなコストの要素の左	
				p1 = 2 * p + 1;//左の要素
				p2 = 2 * p + 2;//右の要素
				//左と右のどちらが小さいかを取得
				if (InnerList.Count > p1 && mComparer.Compare(InnerList[p], InnerList[p1]) > 0)
					p = p1;
				// InnerList[p] may already be the left child here, so this picks the smaller of
				// the two children.
				if (InnerList.Count > p2 && mComparer.Compare(InnerList[p], InnerList[p2]) > 0)
					p = p2;
				//比較終了
				if (p == pn)//左も右も最小元pと一緒だったらbreak
					break;
				//次の最適な要素がpだった場合pnと入れ替え
				T temp = InnerList[p];
				InnerList[p] = InnerList[pn];
				InnerList[pn] = temp;
			}
			//一番最小の要素を返却
			return ret;
		}


		//指定した要素のコスト更新時に呼び出される
		public void Update(int i)
		{
			 
			// Update first tries sifting the element at i toward the root.
			int p = i, p2;
	 
			for (; ; )
			{
				if (p == 0)//指定した要素がヒープの先頭だったらbreak
					break;//終了
	 
				p2 = (p - 1) / 2;//親の要素を十進切り捨て
				
				//コスト比較
				if (mComparer.Compare(InnerList[p], InnerList[p2]) < 0)
				{
					// copy
					T temp = InnerList[p];
					InnerList[p] = InnerList[p2];
					InnerList[p2] = temp;
					p = p2;//引数として指定した要素の親の要素を代入してループ
				}
				else
					break;
			}
			//上方向に移動した場合は再比較終了
			if (p < i)
				return;
	 
			// Reached only when the element did not move up; it may then need to sift down from i
			// instead.
			int p1, pn;
			//下方向に比較してノードを組みかえ
			for (; ; )
			{
				pn = p;
				p1 = 2 * p + 1;
				p2 = 2 * p + 2;
				//一番最小の値の要素を変数pに格納
				if (InnerList.Count > p1 && mComparer.Compare(InnerList[p], InnerList[p1]) > 0)
					p = p1;
				if (InnerList.Count > p2 && mComparer.Compare(InnerList[p], InnerList[p2]) > 0)
					p = p2;
				
				if (p == pn)
					break;
	 
				T temp = InnerList[p];
				InnerList[p] = InnerList[pn];
				InnerList[pn] = temp;
			}
		}
	 
		//先頭の値を取り出すが削除しはしない
		public T Peek()
		{
			// On an empty queue Peek returns default(T) instead of throwing.
			if (InnerList.Count > 0)
				return InnerList[0];
			return default(T);
		}
	}

	/// <summary>
	/// コスト比較用のクラス
	/// </summary>
	internal class ComparePFNode : IComparer<PathFinderNode> {

		/// <summary>
		/// Returns the sign of a.S minus b.S, and 0 on equal S.
		/// </summary>
		public int Compare(PathFinderNode a, PathFinderNode b) {
			if (a.S > b.S)
				return 1;
			else if (a.S < b.S)
				return -1;
			return 0;
		}

	}
}
